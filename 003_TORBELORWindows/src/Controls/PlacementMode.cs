namespace TORBELOR.Windows.Controls
{
	/// <summary>
	/// Enumeration that denotes where the popup's child is placed in relation to the parent component.
	/// </summary>
	public enum PlacementMode
	{
		/// <summary>
		/// The popup's child is shown at the specified absolute position.
		/// </summary>
		Absolute,

		/// <summary>
		/// The popup's child is shown at the specified relative position.
		/// </summary>
		Relative,

		/// <summary>
		/// The popup's child is placed against the bottom, left edge of the PlacementTarget element.
		/// </summary>
		Bottom,

		/// <summary>
		/// The popup's child is placed against the center of the PlacementTarget.
		/// </summary>
		Center,

		/// <summary>
		/// The popup's child is placed against the top, right edge of the PlacementTarget element.
		/// </summary>
		Right,

		/// <summary>
		/// The value used for the declaration should be the absolute coordinates of a System.Windows.Point.
		/// </summary>
		AbsolutePoint,

		/// <summary>
		/// The value used for the declaration should be the relative coordinates of a System.Windows.Point
		/// </summary>
		RelativePoint,

		/// <summary>
		/// The popup's child is placed relative to the mouse position.
		/// </summary>
		Mouse,

		/// <summary>
		/// The value used for the declaration should be the relative coordinates of a System.Windows.Point in the control to which the popup is applied.
		/// </summary>
		MousePoint,

		/// <summary>
		/// The popup's child is placed against the top, right edge of the PlacementTarget element.
		/// </summary>
		Left,

		/// <summary>
		/// The popup's child is placed against the top, right edge of the PlacementTarget element.
		/// </summary>
		Top
	}
}
