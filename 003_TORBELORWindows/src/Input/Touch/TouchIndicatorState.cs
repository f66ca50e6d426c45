namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Defines the possible states of a touchIndicator.
    /// </summary>
    internal enum TouchIndicatorState
    {
        Undefined,
        TapAndHold,
        TapAndMove
    }
}
