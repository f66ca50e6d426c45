namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Defines the possible states of a touchSelector.
    /// </summary>
    internal enum TouchSelectorState
    {
        Hidden,
        Normal,
        Center
    }
}
