using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop
{
    /// <summary>
    /// The templated content that DefaultDragVisualProvider shows under the pointer: the dragged
    /// item, or a count when several items are dragged.
    /// </summary>
    public class DragVisual : ContentControl
    {
        public static readonly DependencyProperty IsDraggingMultipleItemsProperty =
            DependencyProperty.Register("IsDraggingMultipleItems", typeof(bool), typeof(DragVisual), new PropertyMetadata(false));

        static DragVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragVisual), new FrameworkPropertyMetadata(typeof(DragVisual)));
        }

        public bool IsDraggingMultipleItems
        {
            get { return (bool)GetValue(IsDraggingMultipleItemsProperty); }
            set { SetValue(IsDraggingMultipleItemsProperty, value); }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(DragVisual));
        }
    }
}
