namespace TORBELOR.Windows.Controls
{
	using System;

	/// <summary>
	/// Represents an element that can handle setting its active state.
	/// </summary>
	public interface IActiveAware
	{
		/// <summary>
		/// Gets or sets a value whether the element is currently active.
		/// </summary>
		bool IsActive { get; set; }

		/// <summary>
		/// Occurs when the <see cref="IsActive">IsActive</see> property changes to true.
		/// </summary>
		event EventHandler<EventArgs> Activated;

		/// <summary>
		/// Occurs when the <see cref="IsActive">IsActive</see> property changes to false.
		/// </summary>
		event EventHandler<EventArgs> Deactivated;
	}
}
