namespace TORBELOR.Windows.Controls.GridView
{
    /// <summary>
    /// An editor that <see cref="GridViewEditorProviderAttribute"/> creates for an editing element.
    /// </summary>
    internal interface IGridViewEditor
    {
    }
}
