/*
 * A tab of a RadTabControl: the strip shows its Header, and the control's content area shows its
 * Content while it is selected. A click selects it (and starts a drag when the control allows
 * reordering). The control tells it where the strip is docked and how tabs are oriented; a
 * vertical tab turns a quarter, towards the content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Controls.TabControl;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Every change of IsSelected or Content, each unhandled left click, and each enter of the
    /// pointer with the left button down is passed on to the RadTabControl whose container this tab
    /// is; outside such a control the tab only keeps its own values.
    /// </summary>
    public class RadTabItem : HeaderedContentControl, IRadTabItem
    {
        /// <summary>
        /// Binds two-way by default, so a binding on IsSelected carries the selection back to its
        /// source. Its change callback reports each new value to the control.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadTabItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        /// <summary>
        /// The orientation last given, kept so that a new strip placement can pick the rotation
        /// again.
        /// </summary>
        private Orientation tabOrientation;

        static RadTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTabItem), new FrameworkPropertyMetadata(typeof(RadTabItem)));
        }

        public RadTabItem()
        {
            // Stays Top until the control calls UpdateTabStripPlacement.
            this.TabStripPlacement = Dock.Top;
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// The control sets the selection without replacing a binding of IsSelected.
        /// </summary>
        bool IRadTabItem.IsSelected
        {
            get { return this.IsSelected; }
            set { this.SetCurrentValue(IsSelectedProperty, value); }
        }

        public Control Control
        {
            get { return this; }
        }

        public Dock TabStripPlacement { get; private set; }

        internal RadTabControl ParentTabControl
        {
            // Null until the tab is a container of a RadTabControl, and again after it is removed;
            // each handler below then skips the control.
            get { return ItemsControl.ItemsControlFromItemContainer(this) as RadTabControl; }
        }

        public void UpdateTabStripPlacement(Dock placement)
        {
            this.TabStripPlacement = placement;
            // Reapplies the stored orientation, so a vertical tab's angle follows the new side.
            this.SetTabOrientation(this.tabOrientation);
        }

        public void SetTabOrientation(Orientation orientation)
        {
            this.tabOrientation = orientation;
            if (orientation == Orientation.Vertical)
            {
                // A strip docked Left gives -90; Top, Right or Bottom give 90.
                this.LayoutTransform = new RotateTransform(this.TabStripPlacement == Dock.Left ? -90 : 90);
            }
            else
            {
                // Clearing the local value, rather than setting an identity transform, lets a
                // style's LayoutTransform apply again.
                this.ClearValue(LayoutTransformProperty);
            }
        }

        public void UpdateHeaderPresenterContent()
        {
            // This is null before the template is applied or when the template lacks the part, and
            // then nothing changes.
            ContentPresenter presenter = this.GetTemplateChild("PART_HeaderPresenter") as ContentPresenter;
            if (presenter != null)
            {
                // Setting and clearing a local value makes the presenter take its templated header afresh.
                presenter.Content = null;
                presenter.ClearValue(ContentPresenter.ContentProperty);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            RadTabControl tabControl = this.ParentTabControl;
            // A press already handled, for example by an element inside the header, neither
            // selects the tab nor reaches the control.
            if (!e.Handled && tabControl != null)
            {
                // The selection is set first, so OnIsSelectedChanged has already informed the
                // control before OnTabMouseDown runs.
                this.SetCurrentValue(IsSelectedProperty, true);
                tabControl.OnTabMouseDown(this);
                e.Handled = true;
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            RadTabControl tabControl = this.ParentTabControl;
            // The check on the left button limits this to a press that is being dragged across the
            // tabs.
            if (tabControl != null && e.LeftButton == MouseButtonState.Pressed)
            {
                tabControl.OnTabMouseEnter(this);
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            RadTabControl tabControl = this.ParentTabControl;
            if (tabControl != null && tabControl.AllowDragOverTab)
            {
                this.SetCurrentValue(IsSelectedProperty, true);
            }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            RadTabControl tabControl = this.ParentTabControl;
            if (tabControl != null)
            {
                // The control refreshes its content area, which may be showing this tab's Content.
                tabControl.UpdateContent();
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered on RadTabItem.
            RadTabItem tab = (RadTabItem)d;
            RadTabControl tabControl = tab.ParentTabControl;
            if (tabControl != null)
            {
                // This runs for changes from a binding, the interface setter, a click and a drag
                // alike, so the control hears of each one once.
                tabControl.OnTabIsSelectedChanged(tab, (bool)e.NewValue);
            }
        }
    }
}
