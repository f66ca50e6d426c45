namespace TORBELOR.Windows.Controls.Design
{
    /// <summary>
    /// Design-time facts, as <see cref="RadControl"/> holds them.
    /// </summary>
    public static class Designer
    {
        public static bool IsInDesignMode
        {
            get { return RadControl.IsInDesignMode; }
        }
    }
}
