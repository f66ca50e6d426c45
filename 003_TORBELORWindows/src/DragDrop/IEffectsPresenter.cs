using System.Windows;

namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// Represents an element that has a property that can be set during DragOver event 
    /// and its value will be set as DragEventArgs.Effects.
    /// </summary>
    public interface IEffectsPresenter
    {
        /// <summary>
        /// Gets or sets what is the drag drop state of the EffectsPresenter.
        /// </summary>
        DragDropEffects Effects { get; set; }
    }
}
