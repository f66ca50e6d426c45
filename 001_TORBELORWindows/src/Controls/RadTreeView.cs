/*
 * A tree of items, shown by RadTreeViewItem containers nested through HeaderedItemsControl. The
 * tree prepares the containers of every level: it tells them their tree, gives them back the check
 * state, expansion and option type stored while they had no container, and resolves their option
 * element. It keeps the selection in SelectedItem and SelectedContainer; SelectionMode Multiple,
 * or Extended with Ctrl held, keeps the other selected items, and Extended with Shift selects the
 * shown items from the one last selected without it. SelectionChanged tells which items were
 * selected and deselected. With IsDragDropEnabled, items are
 * moved by dragging them through DragDropManager. The drag carries a TreeViewDragDropOptions that
 * each tree it passes over fills in and shows in a TreeViewDragVisual. The tree under the drop
 * then moves the items before, after or inside the target item, or to the end of the tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.TreeView;
using TORBELOR.Windows.DragDrop;
using DragEventArgs = TORBELOR.Windows.DragDrop.DragEventArgs;

namespace TORBELOR.Windows.Controls
{
    public class RadTreeView : ItemsControl
    {
        public static readonly DependencyProperty IsDragDropEnabledProperty =
            DependencyProperty.Register("IsDragDropEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsDragDropEnabledChanged));

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsLoadOnDemandEnabledProperty =
            DependencyProperty.Register("IsLoadOnDemandEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsOptionElementsEnabledProperty =
            DependencyProperty.Register("IsOptionElementsEnabled", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false, OnIsOptionElementsEnabledChanged));

        public static readonly DependencyProperty IsTriStateModeProperty =
            DependencyProperty.Register("IsTriStateMode", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        /// <summary>
        /// The items panel scrolls (by pixels) while this is set, which lets it virtualize.
        /// </summary>
        public static readonly DependencyProperty IsVirtualizingProperty =
            DependencyProperty.Register("IsVirtualizing", typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly DependencyProperty PathSeparatorProperty =
            DependencyProperty.Register("PathSeparator", typeof(string), typeof(RadTreeView), new PropertyMetadata("\\"));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(RadTreeView), new PropertyMetadata(SelectionMode.Single));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent CheckedEvent =
            EventManager.RegisterRoutedEvent("Checked", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewCheckEventArgs>), typeof(RadTreeView));

        public static readonly RoutedEvent UncheckedEvent =
            EventManager.RegisterRoutedEvent("Unchecked", RoutingStrategy.Bubble, typeof(EventHandler<RadTreeViewCheckEventArgs>), typeof(RadTreeView));

        /// <summary>
        /// Raised from the dragged item before a drag starts; a handler that handles it keeps the
        /// drag from starting, and one that changes DraggedItems changes what is dragged.
        /// </summary>
        public static readonly RoutedEvent PreviewDragStartedEvent =
            EventManager.RegisterRoutedEvent("PreviewDragStarted", RoutingStrategy.Bubble, typeof(RadTreeViewDragEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent DragStartedEvent =
            EventManager.RegisterRoutedEvent("DragStarted", RoutingStrategy.Bubble, typeof(RadTreeViewDragEventHandler), typeof(RadTreeView));

        /// <summary>
        /// Raised while a drag moves over the tree; a handler can cancel the drop there or replace
        /// the dragged items.
        /// </summary>
        public static readonly RoutedEvent DragOverTreeEvent =
            EventManager.RegisterRoutedEvent("DragOverTree", RoutingStrategy.Bubble, typeof(DragOverTreeEventHandler), typeof(RadTreeView));

        /// <summary>
        /// Raised by the tree under the drop before it moves the items; handling it cancels the drop.
        /// </summary>
        public static readonly RoutedEvent PreviewDragEndedEvent =
            EventManager.RegisterRoutedEvent("PreviewDragEnded", RoutingStrategy.Bubble, typeof(RadTreeViewDragEndedEventHandler), typeof(RadTreeView));

        /// <summary>
        /// Raised by the tree under the drop once the items are moved, or by the tree the drag came
        /// from (IsCanceled) when nothing was dropped.
        /// </summary>
        public static readonly RoutedEvent DragEndedEvent =
            EventManager.RegisterRoutedEvent("DragEnded", RoutingStrategy.Bubble, typeof(RadTreeViewDragEndedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent ItemEditedEvent =
            EventManager.RegisterRoutedEvent("ItemEdited", RoutingStrategy.Bubble, typeof(RadTreeViewItemEditedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent EditorPrepareEvent =
            EventManager.RegisterRoutedEvent("EditorPrepare", RoutingStrategy.Bubble, typeof(EditorPrepareEventHandler), typeof(RadTreeView));

        /// <summary>
        /// Raised from an item without children that is expanded while IsLoadOnDemandEnabled, so
        /// handlers can add its children.
        /// </summary>
        public static readonly RoutedEvent LoadOnDemandEvent =
            EventManager.RegisterRoutedEvent("LoadOnDemand", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        private bool isChangingSelection;
        private object anchorItem;
        private List<object> selectedItems = new List<object>();
        private RadTreeViewItem dropTargetItem;

        static RadTreeView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTreeView), new FrameworkPropertyMetadata(typeof(RadTreeView)));
        }

        public RadTreeView()
        {
            this.ItemStorage = new ItemStorage();
        }

        public event RadSelectionChangedEventHandler SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        public event EventHandler<RadTreeViewCheckEventArgs> Checked
        {
            add { this.AddHandler(CheckedEvent, value); }
            remove { this.RemoveHandler(CheckedEvent, value); }
        }

        public event EventHandler<RadTreeViewCheckEventArgs> Unchecked
        {
            add { this.AddHandler(UncheckedEvent, value); }
            remove { this.RemoveHandler(UncheckedEvent, value); }
        }

        public event RadTreeViewDragEventHandler PreviewDragStarted
        {
            add { this.AddHandler(PreviewDragStartedEvent, value); }
            remove { this.RemoveHandler(PreviewDragStartedEvent, value); }
        }

        public event RadTreeViewDragEventHandler DragStarted
        {
            add { this.AddHandler(DragStartedEvent, value); }
            remove { this.RemoveHandler(DragStartedEvent, value); }
        }

        public event DragOverTreeEventHandler DragOverTree
        {
            add { this.AddHandler(DragOverTreeEvent, value); }
            remove { this.RemoveHandler(DragOverTreeEvent, value); }
        }

        public event RadTreeViewDragEndedEventHandler PreviewDragEnded
        {
            add { this.AddHandler(PreviewDragEndedEvent, value); }
            remove { this.RemoveHandler(PreviewDragEndedEvent, value); }
        }

        public event RadTreeViewDragEndedEventHandler DragEnded
        {
            add { this.AddHandler(DragEndedEvent, value); }
            remove { this.RemoveHandler(DragEndedEvent, value); }
        }

        public event RadTreeViewItemEditedEventHandler ItemEdited
        {
            add { this.AddHandler(ItemEditedEvent, value); }
            remove { this.RemoveHandler(ItemEditedEvent, value); }
        }

        public event EditorPrepareEventHandler EditorPrepare
        {
            add { this.AddHandler(EditorPrepareEvent, value); }
            remove { this.RemoveHandler(EditorPrepareEvent, value); }
        }

        public event RadRoutedEventHandler LoadOnDemand
        {
            add { this.AddHandler(LoadOnDemandEvent, value); }
            remove { this.RemoveHandler(LoadOnDemandEvent, value); }
        }

        /// <summary>
        /// Occurs when a container of any level has been prepared for its item.
        /// </summary>
        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;

        public bool IsDragDropEnabled
        {
            get { return (bool)this.GetValue(IsDragDropEnabledProperty); }
            set { this.SetValue(IsDragDropEnabledProperty, value); }
        }

        public bool IsEditable
        {
            get { return (bool)this.GetValue(IsEditableProperty); }
            set { this.SetValue(IsEditableProperty, value); }
        }

        public bool IsLoadOnDemandEnabled
        {
            get { return (bool)this.GetValue(IsLoadOnDemandEnabledProperty); }
            set { this.SetValue(IsLoadOnDemandEnabledProperty, value); }
        }

        public bool IsOptionElementsEnabled
        {
            get { return (bool)this.GetValue(IsOptionElementsEnabledProperty); }
            set { this.SetValue(IsOptionElementsEnabledProperty, value); }
        }

        public bool IsTriStateMode
        {
            get { return (bool)this.GetValue(IsTriStateModeProperty); }
            set { this.SetValue(IsTriStateModeProperty, value); }
        }

        public bool IsVirtualizing
        {
            get { return (bool)this.GetValue(IsVirtualizingProperty); }
            set { this.SetValue(IsVirtualizingProperty, value); }
        }

        public string PathSeparator
        {
            get { return (string)this.GetValue(PathSeparatorProperty); }
            set { this.SetValue(PathSeparatorProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)this.GetValue(SelectionModeProperty); }
            set { this.SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Gets the container of the selected item, or null while it has none.
        /// </summary>
        public RadTreeViewItem SelectedContainer { get; private set; }

        public ScrollViewer ScrollViewer { get; private set; }

        /// <summary>
        /// Gets the property values kept for items that have no container.
        /// </summary>
        internal ItemStorage ItemStorage { get; private set; }

        /// <summary>
        /// Gets whether selecting an item keeps the others selected: in Multiple mode, and in
        /// Extended mode with Ctrl held.
        /// </summary>
        internal bool KeepsOtherSelections
        {
            get { return this.SelectionMode == SelectionMode.Multiple || (this.SelectionMode == SelectionMode.Extended && (Keyboard.Modifiers & ModifierKeys.Control) != 0); }
        }

        /// <summary>
        /// Gets the container of the tree's last top-level item, or null.
        /// </summary>
        internal static RadTreeViewItem GetLastTreeViewItem(RadTreeView tree)
        {
            int count = tree.Items.Count;
            return count == 0 ? null : tree.ItemContainerGenerator.ContainerFromIndex(count - 1) as RadTreeViewItem;
        }

        /// <summary>
        /// Lists the dragged items as the tree shows them, with its item template.
        /// </summary>
        internal static object CreateDragVisualContent(RadTreeView tree, List<object> draggedItems)
        {
            return new ItemsControl
            {
                ItemsSource = draggedItems.Select(item => item is RadTreeViewItem ? TreeViewDragCue.GetNonVisualRepresentation((RadTreeViewItem)item) : item).ToList(),
                ItemTemplate = tree != null ? tree.ItemTemplate : null,
                ItemTemplateSelector = tree != null ? tree.ItemTemplateSelector : null,
            };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ScrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
        }

        /// <summary>
        /// An item of type Default takes its parent's type, and a top-level one CheckList; the
        /// item then shows its check box, or hides it.
        /// </summary>
        internal void SetItemOptionElementType(RadTreeViewItem item)
        {
            if (item.OptionType == OptionListType.Default)
            {
                RadTreeViewItem parent = item.ParentItem;
                OptionListType type = parent != null && parent.OptionType != OptionListType.Default ? parent.OptionType : OptionListType.CheckList;
                item.SetCurrentValue(RadTreeViewItem.OptionTypeProperty, type);
            }

            item.UpdateOptionElement();
        }

        /// <summary>
        /// Keeps the check state of a data item (or of the item of the given container) for the
        /// container it gets later. A data item without a container gets a state only as a check box
        /// item, so it is kept as CheckList too: CheckItem passes on states only to such items.
        /// </summary>
        internal void StoreCheckState(RadTreeViewItem item, object data, ToggleState state)
        {
            this.ItemStorage.SetValue(data ?? (item != null ? item.Item : null), RadTreeViewItem.CheckStateProperty, state);
            if (item == null)
            {
                this.ItemStorage.SetValue(data, RadTreeViewItem.OptionTypeProperty, OptionListType.CheckList);
            }
        }

        /// <summary>
        /// Drags start from the tree itself, whose handlers find the item under the pointer. In the
        /// Legacy execution mode the tree always carries out a drop; in the New mode a drop handler
        /// that handles the drop first takes it over.
        /// </summary>
        internal void SetupDragDrop()
        {
            DragDropManager.RemoveDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.RemoveDragOverHandler(this, this.OnDragOver);
            DragDropManager.RemoveDragLeaveHandler(this, this.OnDragLeave);
            DragDropManager.RemoveDropHandler(this, this.OnDrop);
            DragDropManager.RemoveDragDropCompletedHandler(this, this.OnDragDropCompleted);
            DragDropManager.SetAllowDrag(this, this.IsDragDropEnabled);
            if (!this.IsDragDropEnabled)
            {
                return;
            }

            this.SetCurrentValue(AllowDropProperty, true);
            DragDropManager.AddDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.AddDragOverHandler(this, this.OnDragOver);
            DragDropManager.AddDragLeaveHandler(this, this.OnDragLeave);
            DragDropManager.AddDropHandler(this, this.OnDrop, TreeViewSettings.GetDragDropExecutionMode(this) == TreeViewDragDropExecutionMode.Legacy);
            DragDropManager.AddDragDropCompletedHandler(this, this.OnDragDropCompleted);
        }

        /// <summary>
        /// Prepares a container of any level. A container without a stored check state takes its
        /// parent's in tri-state mode, as the parent's state was spread before it existed.
        /// </summary>
        internal void PrepareItem(RadTreeViewItem container, object item)
        {
            container.Attach(this, item);
            if (item != container)
            {
                object optionType = this.ItemStorage.GetValue<object>(item, RadTreeViewItem.OptionTypeProperty, null);
                if (optionType != null)
                {
                    container.SetCurrentValue(RadTreeViewItem.OptionTypeProperty, optionType);
                }

                object isExpanded = this.ItemStorage.GetValue<object>(item, RadTreeViewItem.IsExpandedProperty, null);
                if (isExpanded != null)
                {
                    container.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, isExpanded);
                }
            }

            this.SetItemOptionElementType(container);
            object checkState = this.ItemStorage.GetValue<object>(item, RadTreeViewItem.CheckStateProperty, null);
            RadTreeViewItem parent = container.ParentItem;
            if (checkState != null)
            {
                container.SetCheckStateWithNoPropagation((ToggleState)checkState);
            }
            else if (this.IsTriStateMode && parent != null && parent.CheckState != ToggleState.Indeterminate && parent.OptionElement is CheckElement &&
                container.OptionElement is CheckElement && container.ReadLocalValue(RadTreeViewItem.CheckStateProperty) == DependencyProperty.UnsetValue)
            {
                container.SetCheckStateWithNoPropagation(parent.CheckState);
            }

            if (container.IsSelected)
            {
                this.OnItemIsSelectedChanged(container, true);
            }
            else if (this.SelectedItem != null && Equals(item, this.SelectedItem))
            {
                container.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, true);
            }

            EventHandler<RadTreeViewItemPreparedEventArgs> handler = this.ItemPrepared;
            if (handler != null)
            {
                handler(this, new RadTreeViewItemPreparedEventArgs(container));
            }
        }

        /// <summary>
        /// A container that goes (removed or virtualized) leaves its item's state in the storage.
        /// </summary>
        internal void ClearItem(RadTreeViewItem container, object item)
        {
            if (item != container)
            {
                this.StoreCheckState(container, item, container.CheckState);
                this.ItemStorage.SetValue(item, RadTreeViewItem.IsExpandedProperty, container.IsExpanded);
                if (container.OptionType != OptionListType.Default)
                {
                    this.ItemStorage.SetValue(item, RadTreeViewItem.OptionTypeProperty, container.OptionType);
                }
            }

            if (this.SelectedContainer == container)
            {
                this.SelectedContainer = null;
            }

            container.Detach();
        }

        internal virtual void OnItemExpanded(RadTreeViewItem item)
        {
            if (this.IsLoadOnDemandEnabled && !item.HasItems)
            {
                item.RaiseEvent(new RadRoutedEventArgs(LoadOnDemandEvent, item));
            }
        }

        internal void OnItemIsSelectedChanged(RadTreeViewItem container, bool isSelected)
        {
            if (isSelected && !this.isChangingSelection)
            {
                RadTreeViewItem previous = this.SelectedContainer;
                List<RadTreeViewItem> range = this.GetSelectionRange(container);
                if (!this.KeepsOtherSelections)
                {
                    IEnumerable<RadTreeViewItem> others = this.SelectionMode == SelectionMode.Single ? new[] { previous } : GetContainers(this, false);
                    this.SetIsSelected(others.Where(other => !range.Contains(other)), false);
                    this.SetIsSelected(range, true);
                }

                this.SelectedContainer = container;
                this.SetSelectedItem(container.Item);
            }
            else if (container == this.SelectedContainer && !this.isChangingSelection)
            {
                this.SelectedContainer = GetContainers(this, false).FirstOrDefault(other => other.IsSelected);
                this.SetSelectedItem(this.SelectedContainer != null ? this.SelectedContainer.Item : null);
            }

            if (!this.isChangingSelection)
            {
                this.RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Gets the item shown step rows below (or above) the given one among the expanded
        /// containers, or null.
        /// </summary>
        internal RadTreeViewItem GetNeighbor(RadTreeViewItem item, int step)
        {
            List<RadTreeViewItem> visible = GetContainers(this, true).ToList();
            int index = visible.IndexOf(item);
            return index < 0 || index + step < 0 || index + step >= visible.Count ? null : visible[index + step];
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        /// <summary>
        /// The container knows its tree and item before its style's bindings (of IsSelected, say) come in.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            RadTreeViewItem container = element as RadTreeViewItem;
            if (container != null)
            {
                container.Attach(this, item);
            }

            base.PrepareContainerForItemOverride(element, item);
            if (container != null)
            {
                this.PrepareItem(container, item);
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            RadTreeViewItem container = element as RadTreeViewItem;
            if (container != null)
            {
                this.ClearItem(container, item);
            }

            base.ClearContainerForItemOverride(element, item);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTreeViewAutomationPeer(this);
        }

        /// <summary>
        /// The realized containers of all levels, in the order they show; expandedOnly skips the
        /// children of collapsed items.
        /// </summary>
        private static IEnumerable<RadTreeViewItem> GetContainers(ItemsControl owner, bool expandedOnly)
        {
            for (int i = 0; i < owner.Items.Count; i++)
            {
                RadTreeViewItem container = owner.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem;
                if (container == null)
                {
                    continue;
                }

                yield return container;
                if (!expandedOnly || container.IsExpanded)
                {
                    foreach (RadTreeViewItem child in GetContainers(container, expandedOnly))
                    {
                        yield return child;
                    }
                }
            }
        }

        private static void OnIsDragDropEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTreeView)d).SetupDragDrop();
        }

        private static void OnIsOptionElementsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = (RadTreeView)d;
            foreach (RadTreeViewItem container in GetContainers(tree, false).ToList())
            {
                tree.SetItemOptionElementType(container);
            }
        }

        /// <summary>
        /// A SelectedItem set from outside selects its container, when it has one, and only it.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeView tree = (RadTreeView)d;
            if (!tree.isChangingSelection)
            {
                RadTreeViewItem container = e.NewValue == null ? null : GetContainers(tree, false).FirstOrDefault(c => Equals(c.Item, e.NewValue));
                tree.SetIsSelected(GetContainers(tree, false).Where(c => c != container), false);
                tree.SelectedContainer = container;
                if (container != null)
                {
                    tree.isChangingSelection = true;
                    try
                    {
                        container.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, true);
                    }
                    finally
                    {
                        tree.isChangingSelection = false;
                    }
                }

                tree.RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Gets the item the element is in, or the element itself when it is an item.
        /// </summary>
        private static RadTreeViewItem ItemFromElement(DependencyObject element)
        {
            return element as RadTreeViewItem ?? (element != null ? element.ParentOfType<RadTreeViewItem>() : null);
        }

        private static TreeViewDragDropOptions GetOptions(object data)
        {
            return data == null ? null : DragDropPayloadManager.GetDataFromObject(data, TreeViewDragDropOptions.Key) as TreeViewDragDropOptions;
        }

        private static IList GetItemsList(ItemsControl owner)
        {
            if (owner == null)
            {
                return null;
            }

            return owner.ItemsSource != null ? owner.ItemsSource as IList : owner.Items;
        }

        /// <summary>
        /// The list takes the item unless it is read-only, fixed-size, or typed for other items.
        /// </summary>
        private static bool CanHold(IList list, object item)
        {
            if (list == null || list.IsReadOnly || list.IsFixedSize)
            {
                return false;
            }

            Type itemType = list.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
            return itemType == null || itemType.IsInstanceOfType(item);
        }

        private void SetSelectedItem(object item)
        {
            bool wasChanging = this.isChangingSelection;
            this.isChangingSelection = true;
            try
            {
                this.SetCurrentValue(SelectedItemProperty, item);
            }
            finally
            {
                this.isChangingSelection = wasChanging;
            }
        }

        private void SetIsSelected(IEnumerable<RadTreeViewItem> containers, bool isSelected)
        {
            bool wasChanging = this.isChangingSelection;
            this.isChangingSelection = true;
            try
            {
                foreach (RadTreeViewItem container in containers.Where(c => c != null && c.IsSelected != isSelected).ToList())
                {
                    container.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, isSelected);
                }
            }
            finally
            {
                this.isChangingSelection = wasChanging;
            }
        }

        /// <summary>
        /// Gets what selecting the container selects: in Extended mode with Shift held, the shown
        /// items from the anchor to it; otherwise the container alone, which becomes the anchor.
        /// </summary>
        private List<RadTreeViewItem> GetSelectionRange(RadTreeViewItem container)
        {
            List<RadTreeViewItem> shown = GetContainers(this, true).ToList();
            int from = shown.FindIndex(other => Equals(other.Item, this.anchorItem));
            int to = shown.IndexOf(container);
            if (this.SelectionMode != SelectionMode.Extended || (Keyboard.Modifiers & ModifierKeys.Shift) == 0 || from < 0 || to < 0)
            {
                this.anchorItem = container.Item;
                return new List<RadTreeViewItem> { container };
            }

            return shown.GetRange(Math.Min(from, to), Math.Abs(to - from) + 1);
        }

        /// <summary>
        /// Raises SelectionChanged with the items selected and deselected since the last time: the
        /// items of the selected containers and SelectedItem are compared with those of then.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            List<object> selected = GetContainers(this, false).Where(c => c.IsSelected).Select(c => c.Item).Concat(new[] { this.SelectedItem }).Where(item => item != null).Distinct().ToList();
            List<object> removed = this.selectedItems.Except(selected).ToList();
            List<object> added = selected.Except(this.selectedItems).ToList();
            this.selectedItems = selected;
            if (removed.Count > 0 || added.Count > 0)
            {
                this.RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, this, removed, added));
            }
        }

        private ItemsControl GetDropOwner(RadTreeViewItem target, DropPosition position)
        {
            if (target == null)
            {
                return this;
            }

            return position == DropPosition.Inside ? target : ItemsControl.ItemsControlFromItemContainer(target);
        }

        /// <summary>
        /// Items can go where both their list and the target's list take them, but not into the
        /// dragged item itself or anywhere below it.
        /// </summary>
        private bool CanDrop(TreeViewDragDropOptions options, RadTreeViewItem target, DropPosition position)
        {
            RadTreeViewItem source = options.DragSourceItem;
            if (source == null || !options.DraggedItems.Any())
            {
                return false;
            }

            for (RadTreeViewItem item = target; item != null; item = item.ParentItem)
            {
                if (item == source)
                {
                    return false;
                }
            }

            IList sourceList = GetItemsList(ItemsControl.ItemsControlFromItemContainer(source));
            IList targetList = GetItemsList(this.GetDropOwner(target, position));
            return options.DraggedItems.All(item => CanHold(sourceList, item) && CanHold(targetList, item));
        }

        private void SetDropTarget(RadTreeViewItem target, DropPosition position)
        {
            if (this.dropTargetItem != null && this.dropTargetItem != target)
            {
                this.dropTargetItem.DropPosition = DropPosition.Undefined;
            }

            this.dropTargetItem = target;
            if (target != null)
            {
                target.DropPosition = position;
            }
        }

        /// <summary>
        /// The top quarter of the header row drops before the item, the bottom quarter after it,
        /// and the rest inside it.
        /// </summary>
        private static DropPosition GetDropPosition(RadTreeViewItem target, DragEventArgs e)
        {
            FrameworkElement headerRow = target.HeaderRow ?? target;
            double y = e.GetPosition(headerRow).Y;
            double height = headerRow.ActualHeight;
            return y < height / 4 ? DropPosition.Before : y > height * 3 / 4 ? DropPosition.After : DropPosition.Inside;
        }

        /// <summary>
        /// Starts a drag of the item under the pointer, unless it is being edited or a
        /// PreviewDragStarted handler handles the event.
        /// </summary>
        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            RadTreeViewItem item = ItemFromElement(this.InputHitTest(e.RelativeStartPoint) as DependencyObject);
            if (item == null || item.IsInEditMode || item.ParentTreeView != this)
            {
                e.Cancel = true;
                return;
            }

            Collection<object> draggedItems = new Collection<object> { item.Item };
            RadTreeViewDragEventArgs previewArgs = new RadTreeViewDragEventArgs(draggedItems, PreviewDragStartedEvent, item);
            item.RaiseEvent(previewArgs);
            if (previewArgs.Handled || draggedItems.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            TreeViewDragVisual dragVisual = new TreeViewDragVisual { IsHitTestVisible = false };
            TreeViewDragDropOptions options = new TreeViewDragDropOptions { DragSourceItem = item, DragVisual = dragVisual, DropAction = DropAction.None };
            options.SetDraggedItems(draggedItems);
            options.UpdateDragVisual();
            IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
            payload.SetData(TreeViewDragDropOptions.Key, options);
            e.Data = payload;
            e.DragVisual = dragVisual;
            e.DragVisualOffset = e.RelativeStartPoint;
            e.AllowedEffects = DragDropEffects.Move;
            e.Handled = true;
            item.RaiseEvent(new RadTreeViewDragEventArgs(draggedItems, DragStartedEvent, item));
        }

        /// <summary>
        /// Over an item the drop goes before, after or inside it; over the rest of the tree, to its
        /// end. DragOverTree handlers see whether the drop is possible and may cancel it.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            TreeViewDragDropOptions options = GetOptions(e.Data);
            if (options == null)
            {
                return;
            }

            RadTreeViewItem target = ItemFromElement(e.OriginalSource as DependencyObject);
            if (target != null && target.ParentTreeView != this)
            {
                target = null;
            }

            DropPosition position = target == null ? DropPosition.Inside : GetDropPosition(target, e);
            bool isPossible = this.CanDrop(options, target, position);
            this.SetDropTarget(target, position);
            DragOverTreeEventArgs args = new DragOverTreeEventArgs(false, isPossible, options.DraggedItems, target, this, null, DragOverTreeEvent, this);
            ((UIElement)target ?? this).RaiseEvent(args);
            if (!ReferenceEquals(args.Payload, options.DraggedItems) && args.NewPayload != null)
            {
                options.SetDraggedItems(args.NewPayload.Cast<object>());
                isPossible = this.CanDrop(options, target, position);
            }

            isPossible &= !args.IsCanceled;
            if (!isPossible)
            {
                this.SetDropTarget(null, DropPosition.Undefined);
            }

            options.DropTargetItem = target;
            options.DropTargetTree = target == null ? this : null;
            options.DropPosition = position;
            options.DropAction = isPossible ? DropAction.Move : DropAction.None;
            options.UpdateDragVisual();
            e.Effects = isPossible ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            TreeViewDragDropOptions options = GetOptions(e.Data);
            if (options == null)
            {
                return;
            }

            this.SetDropTarget(null, DropPosition.Undefined);
            options.DropTargetItem = null;
            options.DropTargetTree = null;
            options.DropAction = DropAction.None;
            options.UpdateDragVisual();
        }

        /// <summary>
        /// Carries out the drop the last DragOver worked out, unless a PreviewDragEnded handler
        /// handles it; a cancelled drop leaves DragEnded to the tree the drag came from.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            TreeViewDragDropOptions options = GetOptions(e.Data);
            if (options == null)
            {
                return;
            }

            e.Handled = true;
            e.Effects = DragDropEffects.None;
            RadTreeViewItem target = options.DropTargetItem;
            if (options.DropAction != DropAction.None && options.GetTreeViewForTarget() == this)
            {
                UIElement eventSource = (UIElement)target ?? this;
                Collection<object> draggedItems = new Collection<object>(options.DraggedItems.ToList());
                RadTreeViewDragEndedEventArgs previewArgs = new RadTreeViewDragEndedEventArgs(false, draggedItems, target, PreviewDragEndedEvent, this);
                eventSource.RaiseEvent(previewArgs);
                if (!previewArgs.Handled)
                {
                    this.ExecuteDrop(options, draggedItems);
                    eventSource.RaiseEvent(new RadTreeViewDragEndedEventArgs(false, draggedItems, target, DragEndedEvent, this));
                    e.Effects = options.DropAction == DropAction.Copy ? DragDropEffects.Copy : DragDropEffects.Move;
                }
            }

            this.SetDropTarget(null, DropPosition.Undefined);
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            TreeViewDragDropOptions options = GetOptions(e.Data);
            if (options != null && e.Effects == DragDropEffects.None)
            {
                Collection<object> draggedItems = new Collection<object>(options.DraggedItems.ToList());
                this.RaiseEvent(new RadTreeViewDragEndedEventArgs(true, draggedItems, null, DragEndedEvent, this));
            }
        }

        /// <summary>
        /// Move and Delete take the items out of the dragged item's list; Move and Copy put them,
        /// in order, at the drop position (an element can't be in two places, so it is not copied).
        /// A drop inside an item expands it. In tri-state mode both parents then work out their
        /// check state again.
        /// </summary>
        private void ExecuteDrop(TreeViewDragDropOptions options, IList<object> draggedItems)
        {
            RadTreeViewItem target = options.DropTargetItem;
            DropPosition position = target == null ? DropPosition.Inside : options.DropPosition;
            DropAction action = options.DropAction;
            ItemsControl sourceOwner = ItemsControl.ItemsControlFromItemContainer(options.DragSourceItem);
            ItemsControl targetOwner = this.GetDropOwner(target, position);
            IList sourceList = GetItemsList(sourceOwner);
            IList targetList = GetItemsList(targetOwner);
            this.ExecuteDrop(action, draggedItems, sourceList, targetList, target, position);
            if (this.IsTriStateMode)
            {
                CheckElement checkElement = new CheckElement();
                checkElement.PropagateStateOnParentItem(sourceOwner as RadTreeViewItem);
                checkElement.PropagateStateOnParentItem(targetOwner as RadTreeViewItem);
            }
        }

        private void ExecuteDrop(DropAction action, IList<object> draggedItems, IList sourceList, IList targetList, RadTreeViewItem target, DropPosition position)
        {
            if ((action == DropAction.Move || action == DropAction.Delete) && sourceList != null)
            {
                foreach (object item in draggedItems)
                {
                    sourceList.Remove(item);
                }
            }

            if ((action != DropAction.Move && action != DropAction.Copy) || targetList == null)
            {
                return;
            }

            int index = position == DropPosition.Inside ? targetList.Count : Math.Max(0, targetList.IndexOf(target.Item) + (position == DropPosition.After ? 1 : 0));
            foreach (object item in draggedItems)
            {
                if (action == DropAction.Move || !(item is Visual))
                {
                    targetList.Insert(index++, item);
                }
            }

            if (position == DropPosition.Inside && target != null)
            {
                target.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, true);
            }
        }
    }
}
