/*
 * A tab control: its items are tabs (RadTabItem containers) in a strip docked at TabStripPlacement,
 * and the content of the selected tab shows in the content area. SelectedIndex and SelectedItem
 * follow each other; an index set before its tabs arrive waits for them, and with nothing selected
 * the first tab is. When the selected tab is removed, SelectedItemRemoveBehaviour picks the next
 * one. With IsContentPreserved every tab's content stays in the visual tree, only the selected one
 * visible, so it keeps its state across switches. The strip wraps into rows (OverflowMode Wrap;
 * ReorderTabRows puts the selected tab's row next to the content) or scrolls with the scroll
 * buttons by pixel, tab or page (ScrollMode); the drop-down button lists all tabs. Tabs can be
 * dragged along the strip (AllowDragReorder), and a drag-and-drop over a tab selects it
 * (AllowDragOverTab).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.TabControl;

namespace TORBELOR.Windows.Controls
{
    public class RadTabControl : ItemsControl
    {
        /// <summary>
        /// AdditionalContent is not used by the code here; it goes to whatever the template binds
        /// it to.
        /// </summary>
        public static readonly DependencyProperty AdditionalContentProperty =
            DependencyProperty.Register("AdditionalContent", typeof(object), typeof(RadTabControl), new PropertyMetadata(null));

        /// <summary>
        /// Align, DropDownDisplayMode, OverflowMode and ReorderTabRows share OnStripLayoutChanged.
        /// That callback sets the scroll bars again, remeasures the items panel and refreshes the
        /// strip buttons.
        /// </summary>
        public static readonly DependencyProperty AlignProperty =
            DependencyProperty.Register("Align", typeof(TabStripAlign), typeof(RadTabControl), new PropertyMetadata(TabStripAlign.Left, OnStripLayoutChanged));

        /// <summary>
        /// A change is pushed at once to every generated tab. Tabs generated later get AllowDrop in
        /// PrepareContainerForItemOverride.
        /// </summary>
        public static readonly DependencyProperty AllowDragOverTabProperty =
            DependencyProperty.Register("AllowDragOverTab", typeof(bool), typeof(RadTabControl), new PropertyMetadata(false, OnAllowDragOverTabChanged));

        public static readonly DependencyProperty AllowDragReorderProperty =
            DependencyProperty.Register("AllowDragReorder", typeof(bool), typeof(RadTabControl), new PropertyMetadata(false));

        /// <summary>
        /// This applies only to containers generated for data items, and only when the container
        /// has no local ContentTemplate of its own.
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(RadTabControl), new PropertyMetadata(null));

        public static readonly DependencyProperty DropDownDisplayModeProperty =
            DependencyProperty.Register("DropDownDisplayMode", typeof(TabControlDropDownDisplayMode), typeof(RadTabControl), new PropertyMetadata(TabControlDropDownDisplayMode.Collapsed, OnStripLayoutChanged));

        public static readonly DependencyProperty HeaderBackgroundProperty =
            DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(RadTabControl), new PropertyMetadata(null));

        /// <summary>
        /// Turning this on or off rebuilds the presenters in UpdateContent. Turning it off removes
        /// every per-tab presenter and moves the selected content back into the single presenter.
        /// </summary>
        public static readonly DependencyProperty IsContentPreservedProperty =
            DependencyProperty.Register("IsContentPreserved", typeof(bool), typeof(RadTabControl), new PropertyMetadata(false, OnContentSettingChanged));

        public static readonly DependencyProperty OverflowModeProperty =
            DependencyProperty.Register("OverflowMode", typeof(TabOverflowMode), typeof(RadTabControl), new PropertyMetadata(TabOverflowMode.Scroll, OnStripLayoutChanged));

        public static readonly DependencyProperty PropagateItemDataContextToContentProperty =
            DependencyProperty.Register("PropagateItemDataContextToContent", typeof(bool), typeof(RadTabControl), new PropertyMetadata(true, OnContentSettingChanged));

        public static readonly DependencyProperty ReorderTabRowsProperty =
            DependencyProperty.Register("ReorderTabRows", typeof(bool), typeof(RadTabControl), new PropertyMetadata(false, OnStripLayoutChanged));

        /// <summary>
        /// ScrollMode is read on each scroll button click, so it needs no change callback.
        /// </summary>
        public static readonly DependencyProperty ScrollModeProperty =
            DependencyProperty.Register("ScrollMode", typeof(TabControlScrollMode), typeof(RadTabControl), new PropertyMetadata(TabControlScrollMode.Item));

        /// <summary>
        /// The setter key stays private, so SelectedContent changes only in UpdateContent, from
        /// GetTabContent of the selected container.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedContentPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedContent", typeof(object), typeof(RadTabControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedContentProperty = SelectedContentPropertyKey.DependencyProperty;

        /// <summary>
        /// SelectedIndex uses -1 for no selection and binds two-way by default. Select keeps it in
        /// step with SelectedItem.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(RadTabControl), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedIndexChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadTabControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        /// <summary>
        /// This setting is consulted only when the removed item is the selected one. Other removals
        /// keep the selected item where it now stands.
        /// </summary>
        public static readonly DependencyProperty SelectedItemRemoveBehaviourProperty =
            DependencyProperty.Register("SelectedItemRemoveBehaviour", typeof(SelectedItemRemoveBehaviour), typeof(RadTabControl), new PropertyMetadata(SelectedItemRemoveBehaviour.SelectFirst));

        /// <summary>
        /// Orientation and placement changes are pushed to each generated tab before the strip is
        /// laid out again.
        /// </summary>
        public static readonly DependencyProperty TabOrientationProperty =
            DependencyProperty.Register("TabOrientation", typeof(Orientation), typeof(RadTabControl), new PropertyMetadata(Orientation.Horizontal, OnTabPlacementChanged));

        public static readonly DependencyProperty TabStripPlacementProperty =
            DependencyProperty.Register("TabStripPlacement", typeof(Dock), typeof(RadTabControl), new PropertyMetadata(Dock.Top, OnTabPlacementChanged));

        // How far a click of a scroll button moves the strip in Pixel mode.
        private const double LinePixels = 16;

        /// <summary>
        /// This single presenter shows the selected content unless IsContentPreserved is on and the
        /// template has a content elements panel.
        /// </summary>
        private ContentPresenter contentElement;
        /// <summary>
        /// Children of this panel are created here, one ContentPresenter per tab, and the owning
        /// tab is kept in the Tag.
        /// </summary>
        private Panel contentElementsPanel;
        private ScrollViewer scrollViewer;
        /// <summary>
        /// This flag is set while the control itself writes SelectedIndex, SelectedItem or a tab's
        /// IsSelected. Property callbacks and tab notifications see it and return, instead of
        /// starting another Select.
        /// </summary>
        private bool isUpdatingSelection;
        /// <summary>
        /// This flag is true while a drag moves an item, so OnItemsChanged leaves the selection to
        /// the move instead of treating the removal as losing the selected tab.
        /// </summary>
        private bool isReordering;
        /// <summary>
        /// This holds the last index reported to the automation peer, so a selection event is
        /// raised only when the index really changes.
        /// </summary>
        private int raisedIndex = -1;
        /// <summary>
        /// This holds the data item, not its container, taken at mouse down on a tab. It is cleared
        /// when the left button comes up or when a tab is entered with the button released.
        /// </summary>
        private object draggedItem;

        static RadTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTabControl), new FrameworkPropertyMetadata(typeof(RadTabControl)));
        }

        public RadTabControl()
        {
            // Containers are often generated after SelectedIndex is set. Once they exist,
            // UpdateSelection marks the selected one and shows its content.
            this.ItemContainerGenerator.StatusChanged += this.OnGeneratorStatusChanged;
        }

        /// <summary>
        /// Gets or sets the content shown in the tab strip beside the tabs.
        /// </summary>
        public object AdditionalContent
        {
            get { return this.GetValue(AdditionalContentProperty); }
            set { this.SetValue(AdditionalContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the tabs of a row are placed along the strip; Justify stretches them to fill it.
        /// </summary>
        public TabStripAlign Align
        {
            get { return (TabStripAlign)this.GetValue(AlignProperty); }
            set { this.SetValue(AlignProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a drag-and-drop that passes over a tab selects it.
        /// </summary>
        public bool AllowDragOverTab
        {
            get { return (bool)this.GetValue(AllowDragOverTabProperty); }
            set { this.SetValue(AllowDragOverTabProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the user can drag a tab along the strip to another place.
        /// </summary>
        public bool AllowDragReorder
        {
            get { return (bool)this.GetValue(AllowDragReorderProperty); }
            set { this.SetValue(AllowDragReorderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the content of tabs generated for data items.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)this.GetValue(ContentTemplateProperty); }
            set { this.SetValue(ContentTemplateProperty, value); }
        }

        public TabControlDropDownDisplayMode DropDownDisplayMode
        {
            get { return (TabControlDropDownDisplayMode)this.GetValue(DropDownDisplayModeProperty); }
            set { this.SetValue(DropDownDisplayModeProperty, value); }
        }

        public Brush HeaderBackground
        {
            get { return (Brush)this.GetValue(HeaderBackgroundProperty); }
            set { this.SetValue(HeaderBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the content of every tab stays in the visual tree while another tab is selected.
        /// </summary>
        public bool IsContentPreserved
        {
            get { return (bool)this.GetValue(IsContentPreservedProperty); }
            set { this.SetValue(IsContentPreservedProperty, value); }
        }

        public TabOverflowMode OverflowMode
        {
            get { return (TabOverflowMode)this.GetValue(OverflowModeProperty); }
            set { this.SetValue(OverflowModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the selected content gets the DataContext of its tab.
        /// </summary>
        public bool PropagateItemDataContextToContent
        {
            get { return (bool)this.GetValue(PropagateItemDataContextToContentProperty); }
            set { this.SetValue(PropagateItemDataContextToContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether, with the tabs in several rows, the row of the selected tab goes next to the content.
        /// </summary>
        public bool ReorderTabRows
        {
            get { return (bool)this.GetValue(ReorderTabRowsProperty); }
            set { this.SetValue(ReorderTabRowsProperty, value); }
        }

        public TabControlScrollMode ScrollMode
        {
            get { return (TabControlScrollMode)this.GetValue(ScrollModeProperty); }
            set { this.SetValue(ScrollModeProperty, value); }
        }

        public object SelectedContent
        {
            get { return this.GetValue(SelectedContentProperty); }
        }

        public int SelectedIndex
        {
            get { return (int)this.GetValue(SelectedIndexProperty); }
            set { this.SetValue(SelectedIndexProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public SelectedItemRemoveBehaviour SelectedItemRemoveBehaviour
        {
            get { return (SelectedItemRemoveBehaviour)this.GetValue(SelectedItemRemoveBehaviourProperty); }
            set { this.SetValue(SelectedItemRemoveBehaviourProperty, value); }
        }

        /// <summary>
        /// Gets or sets the orientation of the tabs' headers; vertical headers are turned a quarter.
        /// </summary>
        public Orientation TabOrientation
        {
            get { return (Orientation)this.GetValue(TabOrientationProperty); }
            set { this.SetValue(TabOrientationProperty, value); }
        }

        public Dock TabStripPlacement
        {
            get { return (Dock)this.GetValue(TabStripPlacementProperty); }
            set { this.SetValue(TabStripPlacementProperty, value); }
        }

        public ToggleButton DropDownButton { get; private set; }

        public ButtonBase LeftScrollButton { get; private set; }

        public ButtonBase RightScrollButton { get; private set; }

        /// <summary>
        /// Gets the presenter that shows the selected content, for the tab's automation peer.
        /// </summary>
        internal ContentPresenter SelectedContentElement
        {
            // In preserved mode this returns the one visible per-tab presenter. That is null when
            // nothing is selected or the selected tab has no presenter yet.
            get
            {
                if (this.IsContentPreserved && this.contentElementsPanel != null)
                {
                    return this.contentElementsPanel.Children.OfType<ContentPresenter>().FirstOrDefault(presenter => presenter.Visibility == Visibility.Visible);
                }

                return this.contentElement;
            }
        }

        private bool IsHorizontalStrip
        {
            get { return this.TabStripPlacement == Dock.Top || this.TabStripPlacement == Dock.Bottom; }
        }

        /// <summary>
        /// Handlers are taken off the old parts and content is released before the new template's
        /// parts are read. Otherwise the old parts would keep calling in, and the content elements
        /// would still have a parent when the new presenters try to show them.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (this.scrollViewer != null)
            {
                this.scrollViewer.ScrollChanged -= this.OnScrollChanged;
            }

            if (this.LeftScrollButton != null)
            {
                this.LeftScrollButton.Click -= this.OnLeftScrollButtonClick;
            }

            if (this.RightScrollButton != null)
            {
                this.RightScrollButton.Click -= this.OnRightScrollButtonClick;
            }

            if (this.DropDownButton != null)
            {
                this.DropDownButton.Checked -= this.OnDropDownButtonChecked;
            }

            if (this.contentElement != null)
            {
                // A content element can have only one parent. Emptying the old presenter lets the
                // same content go into the new template's presenter.
                this.contentElement.Content = null;
            }

            if (this.contentElementsPanel != null)
            {
                this.contentElementsPanel.Children.Clear();
            }

            // The base call applies the template, and only after that does GetTemplateChild find
            // the new parts.
            base.OnApplyTemplate();
            this.contentElement = this.GetTemplateChild("PART_ContentPresenter") as ContentPresenter;
            this.contentElementsPanel = this.GetTemplateChild("PART_ContentElementsPanel") as Panel;
            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            this.LeftScrollButton = this.GetTemplateChild("PART_LeftScrollButton") as ButtonBase;
            this.RightScrollButton = this.GetTemplateChild("PART_RightScrollButton") as ButtonBase;
            this.DropDownButton = this.GetTemplateChild("PART_DropDownButton") as ToggleButton;
            if (this.scrollViewer != null)
            {
                this.scrollViewer.ScrollChanged += this.OnScrollChanged;
            }

            if (this.LeftScrollButton != null)
            {
                this.LeftScrollButton.Click += this.OnLeftScrollButtonClick;
            }

            if (this.RightScrollButton != null)
            {
                this.RightScrollButton.Click += this.OnRightScrollButtonClick;
            }

            if (this.DropDownButton != null)
            {
                this.DropDownButton.Checked += this.OnDropDownButtonChecked;
            }

            // The new parts start with no state, so the strip settings and the selected content
            // are applied again.
            this.UpdateStripLayout();
            this.UpdateContent();
        }

        /// <summary>
        /// A tab calls this when its IsSelected changes. Selecting a tab makes it the selection,
        /// and deselecting the selected tab leaves nothing selected, as index -1.
        /// </summary>
        internal void OnTabIsSelectedChanged(RadTabItem tab, bool isSelected)
        {
            int index = this.ItemContainerGenerator.IndexFromContainer(tab);
            // A tab not generated yet is taken care of when it is prepared.
            if (this.isUpdatingSelection || index < 0)
            {
                return;
            }

            if (isSelected)
            {
                this.Select(index);
            }
            else if (index == this.SelectedIndex)
            {
                this.Select(-1);
            }
        }

        internal void OnTabMouseDown(RadTabItem tab)
        {
            // Only the item is remembered here. Reordering starts when the pointer enters another
            // tab while the left button is still down.
            this.draggedItem = this.AllowDragReorder ? this.ItemContainerGenerator.ItemFromContainer(tab) : null;
        }

        /// <summary>
        /// While a tab is dragged (the button still down), moving over another tab puts the dragged
        /// one in its place, in ItemsSource when the tabs come from a changeable list.
        /// </summary>
        internal void OnTabMouseEnter(RadTabItem tab)
        {
            // If the button was released outside the control, the drag ends here the next time a
            // tab is entered.
            if (this.draggedItem == null || Mouse.LeftButton != MouseButtonState.Pressed)
            {
                this.draggedItem = null;
                return;
            }

            // Without ItemsSource the Items collection is moved. With an ItemsSource that is not
            // an IList, list is null and nothing moves, as it also does for read-only or
            // fixed-size lists.
            IList list = this.ItemsSource == null ? this.Items : this.ItemsSource as IList;
            if (list == null || list.IsReadOnly || list.IsFixedSize)
            {
                return;
            }

            // Both positions are looked up by IndexOf, so with duplicate items the first equal one
            // is taken.
            int from = list.IndexOf(this.draggedItem);
            int to = list.IndexOf(this.ItemContainerGenerator.ItemFromContainer(tab));
            if (from < 0 || to < 0 || from == to)
            {
                return;
            }

            // The move is a remove followed by an insert. isReordering keeps OnItemsChanged from
            // applying SelectedItemRemoveBehaviour when the remove hits the selected item. The
            // finally block resets the flag even if the list throws.
            this.isReordering = true;
            try
            {
                list.RemoveAt(from);
                // For example, dragging A over C in [A, B, C] gives from 0 and to 2. RemoveAt
                // leaves [B, C] and Insert at 2 gives [B, C, A], so the dragged tab takes the
                // place of the one it entered.
                list.Insert(to, this.draggedItem);
            }
            finally
            {
                this.isReordering = false;
            }

            // The dragged item is selected at its new index, which also shows its content.
            this.Select(this.Items.IndexOf(this.draggedItem));
        }

        /// <summary>
        /// Gets what the content area shows for a tab.
        /// </summary>
        internal virtual object GetTabContent(RadTabItem tab)
        {
            // Overrides can return other content for a tab, and UpdateContent and ShowContent take
            // all tab content through here.
            return tab.Content;
        }

        /// <summary>
        /// Shows the selected tab's content: in the content presenter, or with IsContentPreserved in
        /// one presenter per tab, of which only the selected one is visible. A tab's content can
        /// have one presenter only, so the presenter that lets it go does so first.
        /// </summary>
        internal virtual void UpdateContent()
        {
            // A selected index whose container has not been generated gives null here. The content
            // then stays empty until generation triggers UpdateSelection.
            RadTabItem selected = this.SelectedIndex < 0 ? null : this.ItemContainerGenerator.ContainerFromIndex(this.SelectedIndex) as RadTabItem;
            this.SetValue(SelectedContentPropertyKey, selected == null ? null : this.GetTabContent(selected));
            bool preserve = this.IsContentPreserved && this.contentElementsPanel != null;
            // In preserved mode the single presenter is emptied first, so the selected content is
            // free to move into its per-tab presenter.
            if (preserve && this.contentElement != null)
            {
                this.ShowContent(this.contentElement, null);
            }

            if (this.contentElementsPanel != null)
            {
                // When content is not preserved, the list stays empty so that every per-tab
                // presenter is removed below.
                List<RadTabItem> tabs = preserve ? this.GetContainers<RadTabItem>().ToList() : new List<RadTabItem>();
                foreach (ContentPresenter presenter in this.contentElementsPanel.Children.OfType<ContentPresenter>().ToList())
                {
                    // Presenters whose Tag is no longer a generated tab are emptied before
                    // removal, which frees their content for any other presenter.
                    if (!tabs.Contains(presenter.Tag))
                    {
                        presenter.Content = null;
                        this.contentElementsPanel.Children.Remove(presenter);
                    }
                }

                foreach (RadTabItem tab in tabs)
                {
                    // The presenter is found by its Tag with a linear search for each tab, so the
                    // work grows with the square of the tab count.
                    ContentPresenter presenter = this.contentElementsPanel.Children.OfType<ContentPresenter>().FirstOrDefault(p => p.Tag == tab);
                    if (presenter == null)
                    {
                        presenter = new ContentPresenter { Tag = tab };
                        this.contentElementsPanel.Children.Add(presenter);
                    }

                    // Every preserved tab's content is set again on each update, but only the
                    // selected tab's presenter is visible. The others stay in the tree, collapsed,
                    // and keep their state.
                    this.ShowContent(presenter, tab);
                    presenter.Visibility = tab == selected ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            // In the non-preserved path the per-tab presenters have already been removed, so the
            // selected content can enter the single presenter.
            if (!preserve && this.contentElement != null)
            {
                this.ShowContent(this.contentElement, selected);
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTabItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTabItem();
        }

        /// <summary>
        /// Each generated or reused tab gets its template, drop setting, placement and orientation
        /// here, and its IsSelected is matched to SelectedIndex.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTabItem tab = element as RadTabItem;
            if (tab == null)
            {
                return;
            }

            // When tab is not the item itself, the container was generated for a data item. It
            // takes ContentTemplate only if it has no local template of its own.
            if (tab != item && this.ContentTemplate != null && tab.ReadLocalValue(ContentControl.ContentTemplateProperty) == DependencyProperty.UnsetValue)
            {
                tab.ContentTemplate = this.ContentTemplate;
            }

            // This only turns AllowDrop on. When the option is off, the tab's own AllowDrop value
            // is left as it is.
            if (this.AllowDragOverTab)
            {
                tab.AllowDrop = true;
            }

            IRadTabItem radTab = tab;
            radTab.UpdateTabStripPlacement(this.TabStripPlacement);
            radTab.SetTabOrientation(this.TabOrientation);
            // IndexOf returns the first equal item, so duplicate items all resolve to the first
            // one's index.
            int index = this.Items.IndexOf(item);
            // A tab that arrives with IsSelected already true becomes the selection. For example,
            // when SelectedIndex is 0 and the third tab is declared selected, Select(2) runs.
            if (radTab.IsSelected && index != this.SelectedIndex)
            {
                // A tab declared selected.
                this.Select(index);
            }
            else
            {
                // The guard keeps the IsSelected write from calling OnTabIsSelectedChanged, and
                // through it Select.
                this.isUpdatingSelection = true;
                radTab.IsSelected = index == this.SelectedIndex;
                this.isUpdatingSelection = false;
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            IRadTabItem tab = element as IRadTabItem;
            if (tab != null)
            {
                // A removed tab added back is not taken for a tab declared selected.
                this.isUpdatingSelection = true;
                tab.IsSelected = false;
                this.isUpdatingSelection = false;
            }
        }

        /// <summary>
        /// This keeps SelectedIndex and SelectedItem valid after every change to the items, except
        /// while a drag reorder is moving them.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (this.isReordering)
            {
                return;
            }

            // This applies only when the removed position is the selected one. With five items, 2
            // selected and 2 removed, four remain: SelectFirst gives 0, SelectLast gives 3,
            // SelectPrevious gives 1 and SelectNext gives 2.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex == this.SelectedIndex)
            {
                this.Select(this.GetIndexAfterRemove(e.OldStartingIndex));
                return;
            }

            // The selected item may have moved or gone; with none, the first tab is selected.
            int index = this.SelectedItem != null ? this.Items.IndexOf(this.SelectedItem) : this.SelectedIndex;
            if (index < 0 && this.Items.Count > 0)
            {
                index = 0;
            }

            // An index at or beyond the count is left to wait. For example, with SelectedIndex 3
            // set on an empty control and no SelectedItem, the selection is made only when the
            // fourth item arrives.
            if (index < this.Items.Count)
            {
                this.Select(index);
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // Releasing the left button anywhere over the control ends a drag reorder.
            this.draggedItem = null;
        }

        /// <summary>
        /// The tab control's own peer is created here. Select finds it through FromElement to raise
        /// selection events.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTabControlAutomationPeer(this);
        }

        /// <summary>
        /// Negative values reach Select, which treats them as -1.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabControl tabControl = (RadTabControl)d;
            // An index beyond the tabs waits for them: SelectedIndex may be set before the tabs are added.
            if (!tabControl.isUpdatingSelection && (int)e.NewValue < tabControl.Items.Count)
            {
                tabControl.Select((int)e.NewValue);
            }
        }

        /// <summary>
        /// An object that is not among the items gives -1 from IndexOf, so selection is cleared and
        /// SelectedItem is set back to null.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabControl tabControl = (RadTabControl)d;
            if (!tabControl.isUpdatingSelection)
            {
                tabControl.Select(tabControl.Items.IndexOf(e.NewValue));
            }
        }

        private static void OnContentSettingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTabControl)d).UpdateContent();
        }

        private static void OnStripLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTabControl)d).UpdateStripLayout();
        }

        private static void OnTabPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTabControl tabControl = (RadTabControl)d;
            foreach (IRadTabItem tab in tabControl.GetContainers<IRadTabItem>())
            {
                tab.UpdateTabStripPlacement(tabControl.TabStripPlacement);
                tab.SetTabOrientation(tabControl.TabOrientation);
            }

            tabControl.UpdateStripLayout();
        }

        /// <summary>
        /// Turning the option off clears AllowDrop instead of writing false, so a style or
        /// inherited value can apply again.
        /// </summary>
        private static void OnAllowDragOverTabChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (RadTabItem tab in ((RadTabControl)d).GetContainers<RadTabItem>())
            {
                if ((bool)e.NewValue)
                {
                    tab.AllowDrop = true;
                }
                else
                {
                    tab.ClearValue(AllowDropProperty);
                }
            }
        }

        /// <summary>
        /// Select makes index the selection and writes both selection properties under the guard.
        /// It then syncs every tab and the content, and reports the change to automation.
        /// </summary>
        private void Select(int index)
        {
            // Out-of-range values become -1, meaning nothing is selected.
            if (index < 0 || index >= this.Items.Count)
            {
                index = -1;
            }

            this.isUpdatingSelection = true;
            // SetCurrentValue keeps two-way bindings on both properties in place.
            this.SetCurrentValue(SelectedIndexProperty, index);
            this.SetCurrentValue(SelectedItemProperty, index < 0 ? null : this.Items[index]);
            this.isUpdatingSelection = false;
            this.UpdateSelection();
            // raisedIndex is updated even when no peer exists yet, so a later peer is not told
            // about a change that already happened.
            if (index != this.raisedIndex)
            {
                RadTabControlAutomationPeer peer = UIElementAutomationPeer.FromElement(this) as RadTabControlAutomationPeer;
                if (peer != null)
                {
                    peer.RaiseSelectionPropertyChanged(this.raisedIndex, index);
                }

                this.raisedIndex = index;
            }
        }

        /// <summary>
        /// GetIndexAfterRemove uses the count after the removal. An empty control gives -1, and any
        /// behaviour value not listed also gives -1, which clears the selection.
        /// </summary>
        private int GetIndexAfterRemove(int removedIndex)
        {
            int count = this.Items.Count;
            if (count == 0)
            {
                return -1;
            }

            switch (this.SelectedItemRemoveBehaviour)
            {
                case SelectedItemRemoveBehaviour.SelectFirst:
                    return 0;
                case SelectedItemRemoveBehaviour.SelectLast:
                    return count - 1;
                case SelectedItemRemoveBehaviour.SelectPrevious:
                    return Math.Max(removedIndex - 1, 0);
                case SelectedItemRemoveBehaviour.SelectNext:
                    return Math.Min(removedIndex, count - 1);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// UpdateSelection sets IsSelected on each generated tab. Tabs not yet generated are
        /// skipped and get their state in PrepareContainerForItemOverride.
        /// </summary>
        private void UpdateSelection()
        {
            this.isUpdatingSelection = true;
            for (int i = 0; i < this.Items.Count; i++)
            {
                IRadTabItem tab = this.ItemContainerGenerator.ContainerFromIndex(i) as IRadTabItem;
                if (tab != null)
                {
                    tab.IsSelected = i == this.SelectedIndex;
                }
            }

            this.isUpdatingSelection = false;
            this.UpdateContent();
            // A new selection can change which row holds the selected tab, so the items panel is
            // asked to arrange again.
            if (this.ReorderTabRows)
            {
                Panel panel = this.GetItemsPanel();
                if (panel != null)
                {
                    panel.InvalidateArrange();
                }
            }
        }

        /// <summary>
        /// A null tab empties the presenter. Content, template, selector and DataContext all come
        /// from the tab, or the DataContext is cleared so that the presenter inherits the control's
        /// DataContext.
        /// </summary>
        private void ShowContent(ContentPresenter presenter, RadTabItem tab)
        {
            presenter.Content = tab == null ? null : this.GetTabContent(tab);
            presenter.ContentTemplate = tab == null ? null : tab.ContentTemplate;
            presenter.ContentTemplateSelector = tab == null ? null : tab.ContentTemplateSelector;
            if (tab != null && this.PropagateItemDataContextToContent)
            {
                presenter.DataContext = tab.DataContext;
            }
            else
            {
                presenter.ClearValue(DataContextProperty);
            }
        }

        /// <summary>
        /// Other generator states are ignored, because containers are only available in
        /// ContainersGenerated.
        /// </summary>
        private void OnGeneratorStatusChanged(object sender, EventArgs e)
        {
            if (this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                this.UpdateSelection();
            }
        }

        /// <summary>
        /// The strip scrolls along its own direction only, and not at all when it wraps.
        /// </summary>
        private void UpdateStripLayout()
        {
            // The strip scrolls only along its own direction, with the scroll bar hidden because
            // the scroll buttons drive it. Across the strip, and in Wrap mode, scrolling is
            // disabled so that the panel is measured within the visible size and has to wrap.
            if (this.scrollViewer != null)
            {
                ScrollBarVisibility along = this.OverflowMode == TabOverflowMode.Wrap ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Hidden;
                this.scrollViewer.HorizontalScrollBarVisibility = this.IsHorizontalStrip ? along : ScrollBarVisibility.Disabled;
                this.scrollViewer.VerticalScrollBarVisibility = this.IsHorizontalStrip ? ScrollBarVisibility.Disabled : along;
            }

            Panel panel = this.GetItemsPanel();
            if (panel != null)
            {
                panel.InvalidateMeasure();
            }

            this.UpdateStripButtons();
        }

        /// <summary>
        /// The scroll buttons show while the tabs overflow the strip, each enabled while there is
        /// more to scroll its way; the drop-down button shows per DropDownDisplayMode.
        /// </summary>
        private void UpdateStripButtons()
        {
            // Without a scroll viewer, or in Wrap mode, nothing counts as overflowing, so the
            // scroll buttons are collapsed.
            bool overflows = false;
            bool atStart = true;
            bool atEnd = true;
            if (this.scrollViewer != null && this.OverflowMode == TabOverflowMode.Scroll)
            {
                double offset = this.IsHorizontalStrip ? this.scrollViewer.HorizontalOffset : this.scrollViewer.VerticalOffset;
                double scrollable = this.IsHorizontalStrip ? this.scrollViewer.ScrollableWidth : this.scrollViewer.ScrollableHeight;
                // A 0.5 pixel margin absorbs layout rounding. With ScrollableWidth 200 and an
                // offset of 199.7, the strip counts as at the end, so the right button is
                // disabled.
                overflows = scrollable > 0.5;
                atStart = offset < 0.5;
                atEnd = offset > scrollable - 0.5;
            }

            ShowButton(this.LeftScrollButton, overflows, !atStart);
            ShowButton(this.RightScrollButton, overflows, !atEnd);
            TabControlDropDownDisplayMode mode = this.DropDownDisplayMode;
            // The drop-down button is always enabled when shown. Visible shows it always,
            // WhenNeeded only while the tabs overflow, and any other mode keeps it collapsed.
            ShowButton(this.DropDownButton, mode == TabControlDropDownDisplayMode.Visible || (mode == TabControlDropDownDisplayMode.WhenNeeded && overflows), true);
        }

        private static void ShowButton(ButtonBase button, bool isVisible, bool isEnabled)
        {
            if (button != null)
            {
                button.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
                button.IsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// Every scroll, including one made by the buttons, updates which buttons are enabled.
        /// </summary>
        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.UpdateStripButtons();
        }

        private void OnLeftScrollButtonClick(object sender, RoutedEventArgs e)
        {
            this.ScrollTabs(false);
        }

        private void OnRightScrollButtonClick(object sender, RoutedEventArgs e)
        {
            this.ScrollTabs(true);
        }

        /// <summary>
        /// Scrolls the strip by a line of pixels, by a page, or to the start of the next or previous tab.
        /// </summary>
        private void ScrollTabs(bool forward)
        {
            // Pixel moves the offset by LinePixels and Viewport moves it by the visible length.
            // Every other mode jumps to the start of the next or previous visible tab.
            ScrollViewer viewer = this.scrollViewer;
            if (viewer == null)
            {
                return;
            }

            bool horizontal = this.IsHorizontalStrip;
            double offset = horizontal ? viewer.HorizontalOffset : viewer.VerticalOffset;
            double target;
            switch (this.ScrollMode)
            {
                case TabControlScrollMode.Pixel:
                    // For example, in Pixel mode at offset 40, a back click targets 24 and a
                    // forward click targets 56.
                    target = offset + (forward ? LinePixels : -LinePixels);
                    break;
                case TabControlScrollMode.Viewport:
                    double viewport = horizontal ? viewer.ViewportWidth : viewer.ViewportHeight;
                    target = offset + (forward ? viewport : -viewport);
                    break;
                default:
                    Panel panel = this.GetItemsPanel();
                    if (panel == null)
                    {
                        return;
                    }

                    // The starts are the visible tabs' positions within the items panel along the
                    // strip. They are compared directly with the scroll offset, so a start equal
                    // to the offset puts that tab at the front of the view.
                    List<double> starts = panel.Children.OfType<UIElement>()
                        .Where(child => child.Visibility == Visibility.Visible)
                        .Select(child => child.TranslatePoint(new Point(), panel))
                        .Select(point => horizontal ? point.X : point.Y)
                        .OrderBy(start => start)
                        .ToList();
                    // With starts 0, 80, 150 and 260 and an offset of 100, forward gives 150 and
                    // back gives 80. Forward with no later start stays at the offset, and back
                    // with no earlier start goes to 0.
                    target = forward
                        ? starts.Where(start => start > offset + 0.5).DefaultIfEmpty(offset).First()
                        : starts.Where(start => start < offset - 0.5).DefaultIfEmpty(0).Last();
                    break;
            }

            if (horizontal)
            {
                viewer.ScrollToHorizontalOffset(target);
            }
            else
            {
                viewer.ScrollToVerticalOffset(target);
            }
        }

        /// <summary>
        /// Opens a menu of all tabs below the drop-down button; choosing one selects it.
        /// </summary>
        private void OnDropDownButtonChecked(object sender, RoutedEventArgs e)
        {
            // A new menu is built on every check, so it always lists the current tabs and marks
            // the selected one.
            ContextMenu menu = new ContextMenu { PlacementTarget = this.DropDownButton, Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom };
            for (int i = 0; i < this.Items.Count; i++)
            {
                HeaderedContentControl tab = this.ItemContainerGenerator.ContainerFromIndex(i) as HeaderedContentControl;
                // Items without a generated container are listed by the item itself, with the
                // control's ItemTemplate.
                object header = tab != null ? tab.Header : this.Items[i];
                MenuItem menuItem = new MenuItem { IsChecked = i == this.SelectedIndex };
                // An element can't stand in two places, so a header that is one is shown by its number.
                if (header is Visual)
                {
                    menuItem.Header = (i + 1).ToString();
                }
                else
                {
                    menuItem.Header = header;
                    menuItem.HeaderTemplate = tab != null ? tab.HeaderTemplate : this.ItemTemplate;
                }

                // The loop variable is copied into index, so each menu item's click selects its
                // own index.
                int index = i;
                menuItem.Click += (s, args) => this.Select(index);
                menu.Items.Add(menuItem);
            }

            ToggleButton button = this.DropDownButton;
            // When the menu closes, the button is unchecked, so the next press checks it again and
            // raises Checked.
            menu.Closed += (s, args) => button.IsChecked = false;
            menu.IsOpen = true;
        }
    }
}
