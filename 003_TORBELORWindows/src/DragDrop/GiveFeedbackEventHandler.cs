namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Represents a method that will be called when a <see cref="GiveFeedbackEventArgs" /> is raised.
    /// </summary>
    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);
}
