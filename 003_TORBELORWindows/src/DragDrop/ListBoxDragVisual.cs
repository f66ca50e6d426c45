/*
 * A drag visual that sets itself as its own default style key, first through dependency-property
 * metadata in the static constructor and again through StyleManager once it is initialized.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop
{
    public class ListBoxDragVisual : DragVisual
    {
        static ListBoxDragVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ListBoxDragVisual), new FrameworkPropertyMetadata(typeof(ListBoxDragVisual)));
        }

        public ListBoxDragVisual()
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(ListBoxDragVisual));
        }
    }

}
