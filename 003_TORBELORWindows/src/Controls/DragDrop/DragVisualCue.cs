/*
 * Declares a content control for general drag feedback; its look comes from a default style keyed
 * on its own type, registered in WPF metadata and again through StyleManager after initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Generic feedback control for drag/drop operations.
    /// </summary>
    public class DragVisualCue : ContentControl
    {
        static DragVisualCue()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragVisualCue), 
                new FrameworkPropertyMetadata(typeof(DragVisualCue)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(DragVisualCue));
        }
    }
}
