namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies a trigger for executing a  <see cref="ButtonCommand"/>.
    /// </summary>
    public enum CommandExecutionTrigger
    {
        /// <summary>Handles the ButtonCommmand.Executed on Click.</summary>
        Click = 0,

        /// <summary>Handles the ButtonCommmand.Executed on DoubleClick.</summary>
        DoubleClick = 1,
    }
}
