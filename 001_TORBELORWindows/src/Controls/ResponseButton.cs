namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the response role of a button.
    /// </summary>
    public enum ResponseButton
    {
        /// <summary>The button has no response role.</summary>
        None = 0,

        /// <summary>The button accepts.</summary>
        Accept = 1,

        /// <summary>The button cancels.</summary>
        Cancel = 2,
    }
}
