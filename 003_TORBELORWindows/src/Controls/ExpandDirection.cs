namespace TORBELOR.Windows.Controls
{
	/// <summary>
	/// Determines the expand direction
	/// </summary>
	public enum ExpandDirection
	{
		/// <summary>
		/// Expand downwards
		/// </summary>
		Down,

		/// <summary>
		/// Expand up
		/// </summary>
		Up,

		/// <summary>
		/// Expand to the left
		/// </summary>
		Left,

		/// <summary>
		/// Expand to the right
		/// </summary>
		Right
	}
}
