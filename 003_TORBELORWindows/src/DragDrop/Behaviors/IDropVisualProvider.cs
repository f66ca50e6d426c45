using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Represents the interface used for Drop Visual Provider.
    /// </summary>
    public interface IDropVisualProvider
    {
        /// <summary>
        /// Creates the drop visual which will be placed on its location.
        /// </summary>
        /// <returns>The frameworkElement.</returns>
        FrameworkElement CreateDropVisual();

        /// <summary>
        /// Gets the location where the drop cue visual will be placed.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="panel">The panel.</param>
        /// <returns>The position.</returns>
        Point GetLocation(RadListBoxItem container, Panel panel);

        /// <summary>
        /// Gets the drop cue highlight margin.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="panel">The panel.</param>
        /// <param name="dropVisual">The drop visual.</param>
        /// <returns>The margin.</returns>
        Thickness GetDropCueHighlightMargin(RadListBoxItem container, Panel panel, FrameworkElement dropVisual);

        /// <summary>
        /// Add custom visualization while placeholder becomes visible.
        /// </summary>
        /// <param name="container">The container where the DropCue would be visualized.</param>
        /// <param name="panel">The panel.</param>
        /// <param name="dataItem">The dataItem of the container.</param>
        /// <param name="dropVisual">The DropCue which is used for the visualization.</param>
        void VisualizeDropPlaceholderStarted(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual);

        /// <summary>
        /// Hides the current visualization of the drop cue.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="panel">The panel.</param>
        /// <param name="dataItem">The dataItem of the container.</param>
        /// <param name="dropVisual">The DropCue.</param>
        void VisualizeDropPlaceholderEnded(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual);
    }
}
