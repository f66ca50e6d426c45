/*
 * Declares a templated drop-position control; its default style is keyed on its own type, and it
 * switches to visual states named after an Orientation value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Semantic base Position visual for orientable drag/drop operations.
    /// </summary>
    public class LinearDropVisual : Control
    {
        static LinearDropVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LinearDropVisual),
                new FrameworkPropertyMetadata(typeof(LinearDropVisual)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(LinearDropVisual));
        }

        internal void UpdateOrientationState(Orientation orientation)
        {
            // The state name is the enum name, Horizontal or Vertical, so the template has to
            // define states with those names; the transition is animated.
            VisualStateManager.GoToState(this, orientation.ToString(), true);
        }
    }
}
