using System;

namespace TORBELOR.Windows.Controls.GridView
{
    /// <summary>
    /// Defines the editor provider - what type will be used for editing.
    /// </summary>
    /// <QualityBand>Preview</QualityBand>
    internal sealed class GridViewEditorProviderAttribute : Attribute
    {
        private readonly Type editorType;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridViewEditorProviderAttribute" /> class.
        /// </summary>
        /// <param name="editorType">Type of the editor.</param>
        public GridViewEditorProviderAttribute(Type editorType)
        {
            this.editorType = editorType;
        }

        /// <summary>
        /// Gets the editor of the specified editing type of this attribute.
        /// </summary>
        internal IGridViewEditor GetEditor(object editingElement)
        {
            return (IGridViewEditor) Activator.CreateInstance(editorType, new[] {editingElement});
        }
    }
}
