/*
 * Declares a content control for directional drag feedback; its look comes from a default style
 * keyed on its own type, registered in WPF metadata and again through StyleManager after
 * initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Generic directional feedback arrow control.
    /// </summary>
    public class DragArrow : ContentControl
    {
        static DragArrow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragArrow),
                new FrameworkPropertyMetadata(typeof(DragArrow)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof (DragArrow));
        }
    }
}
