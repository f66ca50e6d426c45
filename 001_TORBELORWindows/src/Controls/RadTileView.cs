/*
 * A grid of tiles (RadTileViewItem containers) laid out by its TileViewPanel. Each tile has a
 * Position, its slot; PositionToIndexMap keeps which item shows at which slot and follows the
 * items as they are added, removed, hidden or moved. Maximizing a tile (its TileState, or
 * MaximizedItem) minimizes the others into a row or column docked at MinimizedItemsPosition, and
 * restoring it restores them all; MaximizeMode allows no, at most one or always one maximized
 * tile, and without PreservePositionWhenMaximized the maximized tile moves to the first slot. The
 * panel animates each such change once TilesStateChanged is raised. Dragging a tile by its header
 * (IsItemDraggingEnabled) moves it with the pointer: over another tile the two swap slots, or with
 * DragMode Slide the tiles between shift by one. With IsDockingEnabled the tile under the pointer
 * is only marked (PossibleDockingPosition) and the move happens on the drop. While
 * IsSelectionEnabled is set a click selects a tile, and a selected tile is brought into view.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.Animation;
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls.TileView;
using DragDropCompletedEventArgs = TORBELOR.Windows.DragDrop.DragDropCompletedEventArgs;
using DragDropManager = TORBELOR.Windows.DragDrop.DragDropManager;
using DragEventArgs = TORBELOR.Windows.DragDrop.DragEventArgs;
using DragEventHandler = TORBELOR.Windows.DragDrop.DragEventHandler;
using DragInitializeEventArgs = TORBELOR.Windows.DragDrop.DragInitializeEventArgs;

namespace TORBELOR.Windows.Controls
{
    public class RadTileView : ItemsControlSelector
    {
        public static readonly DependencyProperty ColumnWidthProperty =
            DependencyProperty.Register("ColumnWidth", typeof(GridLength), typeof(RadTileView), new PropertyMetadata(new GridLength(1, GridUnitType.Star), OnLayoutPropertyChanged));

        public static readonly DependencyProperty RowHeightProperty =
            DependencyProperty.Register("RowHeight", typeof(GridLength), typeof(RadTileView), new PropertyMetadata(new GridLength(1, GridUnitType.Star), OnLayoutPropertyChanged));

        public static readonly DependencyProperty MinimizedColumnWidthProperty =
            DependencyProperty.Register("MinimizedColumnWidth", typeof(GridLength), typeof(RadTileView), new PropertyMetadata(new GridLength(180), OnLayoutPropertyChanged));

        public static readonly DependencyProperty MinimizedRowHeightProperty =
            DependencyProperty.Register("MinimizedRowHeight", typeof(GridLength), typeof(RadTileView), new PropertyMetadata(new GridLength(1, GridUnitType.Star), OnLayoutPropertyChanged));

        public static readonly DependencyProperty MinimizedItemsPositionProperty =
            DependencyProperty.Register("MinimizedItemsPosition", typeof(Dock), typeof(RadTileView), new PropertyMetadata(Dock.Right, OnLayoutPropertyChanged));

        public static readonly DependencyProperty ColumnsCountProperty =
            DependencyProperty.Register("ColumnsCount", typeof(int), typeof(RadTileView), new PropertyMetadata(0, OnLayoutPropertyChanged));

        public static readonly DependencyProperty RowsCountProperty =
            DependencyProperty.Register("RowsCount", typeof(int), typeof(RadTileView), new PropertyMetadata(0, OnLayoutPropertyChanged));

        public static readonly DependencyProperty MaxColumnsProperty =
            DependencyProperty.Register("MaxColumns", typeof(int), typeof(RadTileView), new PropertyMetadata(int.MaxValue, OnLayoutPropertyChanged));

        public static readonly DependencyProperty MaxRowsProperty =
            DependencyProperty.Register("MaxRows", typeof(int), typeof(RadTileView), new PropertyMetadata(int.MaxValue, OnLayoutPropertyChanged));

        public static readonly DependencyProperty IsItemsSizeInPercentagesProperty =
            DependencyProperty.Register("IsItemsSizeInPercentages", typeof(bool), typeof(RadTileView), new PropertyMetadata(false, OnLayoutPropertyChanged));

        public static readonly DependencyProperty MaximizedItemProperty =
            DependencyProperty.Register("MaximizedItem", typeof(object), typeof(RadTileView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMaximizedItemChanged, CoerceMaximizedItem));

        public static readonly DependencyProperty MaximizeModeProperty =
            DependencyProperty.Register("MaximizeMode", typeof(TileViewMaximizeMode), typeof(RadTileView), new PropertyMetadata(TileViewMaximizeMode.ZeroOrOne, OnMaximizeModeChanged));

        public static readonly DependencyProperty TileStateChangeTriggerProperty =
            DependencyProperty.Register("TileStateChangeTrigger", typeof(TileStateChangeTrigger), typeof(RadTileView), new PropertyMetadata(TileStateChangeTrigger.DoubleClick));

        public static readonly DependencyProperty PreservePositionWhenMaximizedProperty =
            DependencyProperty.Register("PreservePositionWhenMaximized", typeof(bool), typeof(RadTileView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsItemsAnimationEnabledProperty =
            DependencyProperty.Register("IsItemsAnimationEnabled", typeof(bool), typeof(RadTileView), new PropertyMetadata(true));

        public static readonly DependencyProperty IsAutoScrollingEnabledProperty =
            DependencyProperty.Register("IsAutoScrollingEnabled", typeof(bool), typeof(RadTileView), new PropertyMetadata(true));

        public static readonly DependencyProperty IsSelectionEnabledProperty =
            DependencyProperty.Register("IsSelectionEnabled", typeof(bool), typeof(RadTileView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsVirtualizingProperty =
            DependencyProperty.Register("IsVirtualizing", typeof(bool), typeof(RadTileView), new PropertyMetadata(false, OnIsVirtualizingChanged));

        public static readonly DependencyProperty IsItemDraggingEnabledProperty =
            DependencyProperty.Register("IsItemDraggingEnabled", typeof(bool), typeof(RadTileView), new PropertyMetadata(true));

        public static readonly DependencyProperty IsDockingEnabledProperty =
            DependencyProperty.Register("IsDockingEnabled", typeof(bool), typeof(RadTileView), new PropertyMetadata(false));

        public static readonly DependencyProperty DragModeProperty =
            DependencyProperty.Register("DragMode", typeof(TileViewDragMode), typeof(RadTileView), new PropertyMetadata(TileViewDragMode.Swap));

        public static readonly DependencyProperty ReorderingDurationProperty =
            DependencyProperty.Register("ReorderingDuration", typeof(Duration), typeof(RadTileView), new PropertyMetadata(new Duration(TimeSpan.FromSeconds(0.3))));

        public static readonly DependencyProperty ReorderingEasingProperty =
            DependencyProperty.Register("ReorderingEasing", typeof(IEasingFunction), typeof(RadTileView), new PropertyMetadata(null));

        public static readonly DependencyProperty ResizingDurationProperty =
            DependencyProperty.Register("ResizingDuration", typeof(Duration), typeof(RadTileView), new PropertyMetadata(new Duration(TimeSpan.FromSeconds(0.3))));

        public static readonly DependencyProperty ResizingEasingProperty =
            DependencyProperty.Register("ResizingEasing", typeof(IEasingFunction), typeof(RadTileView), new PropertyMetadata(null));

        /// <summary>
        /// Raised on a tile (and bubbling) when a drag moves it to another slot.
        /// </summary>
        public static readonly RoutedEvent TilePositionChangedEvent =
            EventManager.RegisterRoutedEvent("TilePositionChanged", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTileView));

        /// <summary>
        /// Raised on the tile view once tiles have changed their states.
        /// </summary>
        public static readonly RoutedEvent TilesStateChangedEvent =
            EventManager.RegisterRoutedEvent("TilesStateChanged", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTileView));

        /// <summary>
        /// Raised on each tile (and bubbling) that the panel moved or resized in an animation, once
        /// the animation ends.
        /// </summary>
        public static readonly RoutedEvent TilesAnimationCompletedEvent =
            EventManager.RegisterRoutedEvent("TilesAnimationCompleted", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTileView));

        private Panel itemsHost;
        private bool isTilesStateChangePending;
        private Point dragStartPoint;
        private bool allowDropBeforeDrag;

        static RadTileView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTileView), new FrameworkPropertyMetadata(typeof(RadTileView)));
        }

        public RadTileView()
        {
            this.PositionToIndexMap = new PositionToIndexDictionary();
            this.ItemContainerGenerator.StatusChanged += this.OnGeneratorStatusChanged;
            DragDropManager.AddDragInitializeHandler(this, this.OnDragInitialize);
            DragDropManager.AddDragOverHandler(this, this.OnDragOver);
            DragDropManager.AddDragDropCompletedHandler(this, this.OnDragDropCompleted);
        }

        public event RadRoutedEventHandler TilePositionChanged
        {
            add { this.AddHandler(TilePositionChangedEvent, value); }
            remove { this.RemoveHandler(TilePositionChangedEvent, value); }
        }

        public event RadRoutedEventHandler TilesStateChanged
        {
            add { this.AddHandler(TilesStateChangedEvent, value); }
            remove { this.RemoveHandler(TilesStateChangedEvent, value); }
        }

        public event RadRoutedEventHandler TilesAnimationCompleted
        {
            add { this.AddHandler(TilesAnimationCompletedEvent, value); }
            remove { this.RemoveHandler(TilesAnimationCompletedEvent, value); }
        }

        /// <summary>
        /// Tells the panel that a setting of the layout changed, so it lays the tiles out afresh.
        /// </summary>
        internal event EventHandler InternalLayoutChanged;

        /// <summary>
        /// Raised while a tile is dragged over the tile view, so the panel can scroll.
        /// </summary>
        internal event DragEventHandler OnMoveDraggingItem;

        /// <summary>
        /// Asks the panel to scroll an item into view.
        /// </summary>
        internal event EventHandler<TileViewBringIntoViewArgs> RequestBringItemIntoView;

        /// <summary>
        /// Gets or sets the width of the grid's columns: a fixed width, Auto (the widest tile) or
        /// Star (an equal share of the view).
        /// </summary>
        public GridLength ColumnWidth
        {
            get { return (GridLength)this.GetValue(ColumnWidthProperty); }
            set { this.SetValue(ColumnWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the grid's rows: fixed, Auto or Star.
        /// </summary>
        public GridLength RowHeight
        {
            get { return (GridLength)this.GetValue(RowHeightProperty); }
            set { this.SetValue(RowHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the minimized tiles; in a column of them Star takes each tile's
        /// own width, in a row it shares the view.
        /// </summary>
        public GridLength MinimizedColumnWidth
        {
            get { return (GridLength)this.GetValue(MinimizedColumnWidthProperty); }
            set { this.SetValue(MinimizedColumnWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the minimized tiles; in a column of them Star shares the
        /// view, in a row it takes each tile's own height.
        /// </summary>
        public GridLength MinimizedRowHeight
        {
            get { return (GridLength)this.GetValue(MinimizedRowHeightProperty); }
            set { this.SetValue(MinimizedRowHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the side where the minimized tiles line up beside the maximized one.
        /// </summary>
        public Dock MinimizedItemsPosition
        {
            get { return (Dock)this.GetValue(MinimizedItemsPositionProperty); }
            set { this.SetValue(MinimizedItemsPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a fixed number of columns; 0 leaves it to the column and row sizes.
        /// </summary>
        public int ColumnsCount
        {
            get { return (int)this.GetValue(ColumnsCountProperty); }
            set { this.SetValue(ColumnsCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets a fixed number of rows; 0 leaves it to the column and row sizes.
        /// </summary>
        public int RowsCount
        {
            get { return (int)this.GetValue(RowsCountProperty); }
            set { this.SetValue(RowsCountProperty, value); }
        }

        public int MaxColumns
        {
            get { return (int)this.GetValue(MaxColumnsProperty); }
            set { this.SetValue(MaxColumnsProperty, value); }
        }

        public int MaxRows
        {
            get { return (int)this.GetValue(MaxRowsProperty); }
            set { this.SetValue(MaxRowsProperty, value); }
        }

        /// <summary>
        /// Gets the number of columns of the current grid.
        /// </summary>
        public int Columns { get; internal set; }

        /// <summary>
        /// Gets the number of rows of the current grid.
        /// </summary>
        public int Rows { get; internal set; }

        /// <summary>
        /// Gets or sets whether the tiles' RestoredWidth and RestoredHeight are percentages of the view.
        /// </summary>
        public bool IsItemsSizeInPercentages
        {
            get { return (bool)this.GetValue(IsItemsSizeInPercentagesProperty); }
            set { this.SetValue(IsItemsSizeInPercentagesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item whose tile is maximized, or null when the tiles are restored.
        /// </summary>
        public object MaximizedItem
        {
            get { return this.GetValue(MaximizedItemProperty); }
            set { this.SetValue(MaximizedItemProperty, value); }
        }

        public TileViewMaximizeMode MaximizeMode
        {
            get { return (TileViewMaximizeMode)this.GetValue(MaximizeModeProperty); }
            set { this.SetValue(MaximizeModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the click on a tile's header that maximizes or restores it.
        /// </summary>
        public TileStateChangeTrigger TileStateChangeTrigger
        {
            get { return (TileStateChangeTrigger)this.GetValue(TileStateChangeTriggerProperty); }
            set { this.SetValue(TileStateChangeTriggerProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a maximized tile keeps its slot; otherwise it trades slots with the
        /// tile in the first one.
        /// </summary>
        public bool PreservePositionWhenMaximized
        {
            get { return (bool)this.GetValue(PreservePositionWhenMaximizedProperty); }
            set { this.SetValue(PreservePositionWhenMaximizedProperty, value); }
        }

        public bool IsItemsAnimationEnabled
        {
            get { return (bool)this.GetValue(IsItemsAnimationEnabledProperty); }
            set { this.SetValue(IsItemsAnimationEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the view scrolls while a dragged tile nears its edge.
        /// </summary>
        public bool IsAutoScrollingEnabled
        {
            get { return (bool)this.GetValue(IsAutoScrollingEnabledProperty); }
            set { this.SetValue(IsAutoScrollingEnabledProperty, value); }
        }

        public bool IsSelectionEnabled
        {
            get { return (bool)this.GetValue(IsSelectionEnabledProperty); }
            set { this.SetValue(IsSelectionEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the panel creates tiles only for the slots in view.
        /// </summary>
        public bool IsVirtualizing
        {
            get { return (bool)this.GetValue(IsVirtualizingProperty); }
            set { this.SetValue(IsVirtualizingProperty, value); }
        }

        public bool IsItemDraggingEnabled
        {
            get { return (bool)this.GetValue(IsItemDraggingEnabledProperty); }
            set { this.SetValue(IsItemDraggingEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a dragged tile moves to another slot only when dropped there.
        /// </summary>
        public bool IsDockingEnabled
        {
            get { return (bool)this.GetValue(IsDockingEnabledProperty); }
            set { this.SetValue(IsDockingEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether a dragged tile swaps slots with the tile it is dropped on, or
        /// slides there while the tiles between shift by one.
        /// </summary>
        public TileViewDragMode DragMode
        {
            get { return (TileViewDragMode)this.GetValue(DragModeProperty); }
            set { this.SetValue(DragModeProperty, value); }
        }

        public Duration ReorderingDuration
        {
            get { return (Duration)this.GetValue(ReorderingDurationProperty); }
            set { this.SetValue(ReorderingDurationProperty, value); }
        }

        public IEasingFunction ReorderingEasing
        {
            get { return (IEasingFunction)this.GetValue(ReorderingEasingProperty); }
            set { this.SetValue(ReorderingEasingProperty, value); }
        }

        public Duration ResizingDuration
        {
            get { return (Duration)this.GetValue(ResizingDurationProperty); }
            set { this.SetValue(ResizingDurationProperty, value); }
        }

        public IEasingFunction ResizingEasing
        {
            get { return (IEasingFunction)this.GetValue(ResizingEasingProperty); }
            set { this.SetValue(ResizingEasingProperty, value); }
        }

        internal PositionToIndexDictionary PositionToIndexMap { get; private set; }

        /// <summary>
        /// Gets the tile of MaximizedItem, or null while it has none.
        /// </summary>
        internal RadTileViewItem MaximizedContainer
        {
            get { return this.ContainerFromItem(this.MaximizedItem); }
        }

        internal RadTileViewItem PreviousMaximizedContainer { get; private set; }

        internal RadTileViewItem DraggingItem { get; private set; }

        internal bool IsDragging { get; private set; }

        /// <summary>
        /// Set while tiles change slots; the panel does not lay them out meanwhile.
        /// </summary>
        internal bool IsPositionChanging { get; private set; }

        /// <summary>
        /// The item to bring into view after the panel's pending measure.
        /// </summary>
        internal object ItemForBringing { get; private set; }

        /// <summary>
        /// With IsDockingEnabled, the slot of the tile under the dragged one, where a drop moves it.
        /// </summary>
        internal int? PossibleDockingPosition { get; private set; }

        /// <summary>
        /// Set while the tile view sets the tiles' states itself.
        /// </summary>
        internal bool IsUpdatingTileStates { get; private set; }

        private Panel ItemsHost
        {
            get
            {
                if (this.itemsHost == null || ItemsControl.GetItemsOwner(this.itemsHost) != this)
                {
                    this.itemsHost = this.GetItemsPanel();
                }

                return this.itemsHost;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.itemsHost = null;
        }

        /// <summary>
        /// Moves the dragged tile along with a scroll of the panel, so it stays under the pointer.
        /// </summary>
        internal void MoveDraggingItem(double deltaX, double deltaY)
        {
            if (this.DraggingItem != null)
            {
                TranslateTransform transform = GetTranslateTransform(this.DraggingItem);
                transform.X += deltaX;
                transform.Y += deltaY;
            }
        }

        internal void RaiseTilesAnimationCompleted(List<RadTileViewItem> tiles)
        {
            foreach (RadTileViewItem tile in tiles)
            {
                tile.RaiseEvent(new RadRoutedEventArgs(TilesAnimationCompletedEvent, tile));
            }
        }

        /// <summary>
        /// Raises TilesStateChanged for the state changes the panel has not been told of yet.
        /// </summary>
        internal void TryRaiseTilesStateChanged()
        {
            if (this.isTilesStateChangePending)
            {
                this.isTilesStateChangePending = false;
                this.RaiseEvent(new RadRoutedEventArgs(TilesStateChangedEvent, this));
            }
        }

        /// <summary>
        /// Called after each measure of the panel: the tiles take the slots the map gives their items.
        /// </summary>
        internal void UpdatePositions()
        {
            this.ItemForBringing = null;
            if (this.PositionToIndexMap.Count == this.Items.Count)
            {
                this.UpdateContainerPositions();
            }
        }

        /// <summary>
        /// Keeps MaximizedItem in step with a tile that the user or the panel maximized, restored
        /// or minimized.
        /// </summary>
        internal void OnTileStateChanged(RadTileViewItem tile, TileViewItemState state)
        {
            if (this.IsUpdatingTileStates)
            {
                return;
            }

            if (state == TileViewItemState.Maximized)
            {
                this.SetCurrentValue(MaximizedItemProperty, this.ItemContainerGenerator.ItemFromContainer(tile));
            }
            else if (tile == this.MaximizedContainer)
            {
                this.SetCurrentValue(MaximizedItemProperty, null);
            }
            else
            {
                this.NotifyTilesStateChanged();
            }
        }

        /// <summary>
        /// A collapsed tile leaves its slot and the later tiles move up; shown again it takes its
        /// slot back.
        /// </summary>
        internal void OnTileVisibilityChanged(RadTileViewItem tile)
        {
            int index = this.ItemContainerGenerator.IndexFromContainer(tile);
            bool isVisible = tile.Visibility != Visibility.Collapsed;
            if (index < 0 || this.PositionToIndexMap.Count != this.Items.Count || this.PositionToIndexMap.InvisibleIndexes.Contains(index) != isVisible)
            {
                return;
            }

            this.PositionToIndexMap.ChangeVisibility(index, tile.Position, isVisible);
            this.UpdateContainerPositions();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTileViewAutomationPeer(this);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTileViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTileViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadTileViewItem tile = element as RadTileViewItem;
            if (tile == null)
            {
                return;
            }

            tile.ParentTileView = this;
            ((ISelectorItem)tile).SelectionHelper = this.SelectionHelper;
            int index = this.ItemContainerGenerator.IndexFromContainer(tile);
            tile.Position = index >= 0 && this.PositionToIndexMap.Count == this.Items.Count ? this.PositionToIndexMap.GetPositionFromIndex(index) : index;

            if (tile.TileState == TileViewItemState.Maximized && this.MaximizeMode != TileViewMaximizeMode.Zero && !object.Equals(item, this.MaximizedItem))
            {
                // A tile that comes maximized takes over from the maximized one.
                this.SetCurrentValue(MaximizedItemProperty, item);
            }
            else if (this.MaximizedItem != null)
            {
                this.IsUpdatingTileStates = true;
                tile.SetCurrentValue(RadTileViewItem.TileStateProperty, object.Equals(item, this.MaximizedItem) ? TileViewItemState.Maximized : TileViewItemState.Minimized);
                this.IsUpdatingTileStates = false;
            }
            else
            {
                tile.CoerceValue(RadTileViewItem.TileStateProperty);
            }

            if (tile.IsSelected)
            {
                this.SelectionHelper.UpdateSelection(tile, true);
            }
            else
            {
                tile.SetCurrentValue(RadTileViewItem.IsSelectedProperty, this.SelectedItems.Contains(item));
            }

            this.OnTileVisibilityChanged(tile);
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            RadTileViewItem tile = element as RadTileViewItem;
            if (tile != null)
            {
                tile.ParentTileView = null;
                ((ISelectorItem)tile).SelectionHelper = null;
            }
        }

        /// <summary>
        /// The map follows the items: an added item takes the slot of its index (less the hidden
        /// items before it) and the later tiles move on, a removed one frees its slot and the later
        /// tiles move up. Other changes start it afresh, one slot per item.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            PositionToIndexDictionary map = this.PositionToIndexMap;
            if (e.Action == NotifyCollectionChangedAction.Add && map.Count + e.NewItems.Count == this.Items.Count)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    map.AddIndex(e.NewStartingIndex + i);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && map.Count - e.OldItems.Count == this.Items.Count)
            {
                for (int i = e.OldItems.Count - 1; i >= 0; i--)
                {
                    map.RemoveIndex(e.OldStartingIndex + i);
                }
            }
            else if (e.Action != NotifyCollectionChangedAction.Replace)
            {
                map.Reset(this.Items.Count);
            }

            this.UpdateContainerPositions();
            if (this.MaximizedItem != null && !this.Items.Contains(this.MaximizedItem))
            {
                this.SetCurrentValue(MaximizedItemProperty, null);
            }
            else
            {
                this.CoerceValue(MaximizedItemProperty);
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (e.AddedItems.Count > 0)
            {
                this.BringItemIntoView(e.AddedItems[e.AddedItems.Count - 1]);
            }
        }

        private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileView tileView = (RadTileView)d;
            if (tileView.InternalLayoutChanged != null)
            {
                tileView.InternalLayoutChanged(tileView, EventArgs.Empty);
            }
        }

        /// <summary>
        /// MaximizeMode Zero allows no maximized item; One keeps the maximized item (or the first
        /// one) instead of none.
        /// </summary>
        private static object CoerceMaximizedItem(DependencyObject d, object baseValue)
        {
            RadTileView tileView = (RadTileView)d;
            if (tileView.MaximizeMode == TileViewMaximizeMode.Zero)
            {
                return null;
            }

            if (baseValue == null && tileView.MaximizeMode == TileViewMaximizeMode.One && tileView.Items.Count > 0)
            {
                object current = tileView.MaximizedItem;
                return current != null && tileView.Items.Contains(current) ? current : tileView.Items[0];
            }

            return baseValue;
        }

        private static void OnMaximizedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileView tileView = (RadTileView)d;
            tileView.PreviousMaximizedContainer = tileView.ContainerFromItem(e.OldValue);
            tileView.UpdateTileStates();

            // Told before the slots change, the panel lays the tiles out once, knowing the states changed.
            tileView.NotifyTilesStateChanged();
            int index = e.NewValue == null ? -1 : tileView.Items.IndexOf(e.NewValue);
            int position = index >= 0 && tileView.PositionToIndexMap.Count == tileView.Items.Count ? tileView.PositionToIndexMap.GetPositionFromIndex(index) : -1;
            if (position > 0 && !tileView.PreservePositionWhenMaximized)
            {
                tileView.ChangePositions(position, 0, false);
            }
        }

        private static void OnMaximizeModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTileView)d).CoerceValue(MaximizedItemProperty);
        }

        private static void OnIsVirtualizingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileView tileView = (RadTileView)d;
            TileViewPanel.SetIsVirtualized(tileView, (bool)e.NewValue);
            if (tileView.ItemsHost != null)
            {
                tileView.ItemsHost.InvalidateMeasure();
            }
        }

        private static TranslateTransform GetTranslateTransform(UIElement tile)
        {
            TranslateTransform transform = tile.RenderTransform as TranslateTransform;
            if (transform == null || transform.IsFrozen)
            {
                transform = new TranslateTransform();
                tile.RenderTransform = transform;
            }

            return transform;
        }

        private RadTileViewItem ContainerFromItem(object item)
        {
            return item == null ? null : this.ItemContainerGenerator.ContainerFromItem(item) as RadTileViewItem ?? item as RadTileViewItem;
        }

        private IList<RadTileViewItem> GetRealizedTiles()
        {
            Panel host = this.ItemsHost;
            return host == null ? new List<RadTileViewItem>() : host.Children.OfType<RadTileViewItem>().ToList();
        }

        /// <summary>
        /// Gives every realized tile, and every item that is its own tile, the state MaximizedItem
        /// calls for.
        /// </summary>
        private void UpdateTileStates()
        {
            RadTileViewItem maximized = this.MaximizedContainer;
            this.IsUpdatingTileStates = true;
            try
            {
                foreach (RadTileViewItem tile in this.GetRealizedTiles().Union(this.Items.OfType<RadTileViewItem>()))
                {
                    TileViewItemState state = maximized == null ? TileViewItemState.Restored : (tile == maximized ? TileViewItemState.Maximized : TileViewItemState.Minimized);
                    tile.SetCurrentValue(RadTileViewItem.TileStateProperty, state);
                }
            }
            finally
            {
                this.IsUpdatingTileStates = false;
            }
        }

        /// <summary>
        /// Raises TilesStateChanged at once when the panel has no layout pending (it then lays
        /// the tiles out and animates them), or leaves it to the end of the panel's pending measure.
        /// Before the panel has shown the tiles there is nothing to animate from.
        /// </summary>
        private void NotifyTilesStateChanged()
        {
            Panel host = this.ItemsHost;
            this.isTilesStateChangePending = host != null && host.IsLoaded;
            if (this.isTilesStateChangePending && host.IsMeasureValid)
            {
                this.TryRaiseTilesStateChanged();
            }
        }

        private void UpdateContainerPositions()
        {
            foreach (RadTileViewItem tile in this.GetRealizedTiles())
            {
                int index = this.ItemContainerGenerator.IndexFromContainer(tile);
                int position = index < 0 ? -1 : this.PositionToIndexMap.GetPositionFromIndex(index);
                if (position >= 0)
                {
                    tile.Position = position;
                }
            }
        }

        /// <summary>
        /// Moves the tile at one slot to another: a swap of the two, or with slide a row of swaps
        /// that shifts the tiles between by one. Each moved tile raises TilePositionChanged.
        /// </summary>
        private void ChangePositions(int from, int to, bool slide)
        {
            this.IsPositionChanging = true;
            try
            {
                int step = slide ? Math.Sign(to - from) : to - from;
                for (int position = from; position != to; position += step)
                {
                    RadTileViewItem first = this.ContainerAtPosition(position);
                    RadTileViewItem second = this.ContainerAtPosition(position + step);
                    this.PositionToIndexMap.ChangePosition(position, position + step);
                    if (first != null)
                    {
                        first.Position = position + step;
                        first.RaiseEvent(new RadRoutedEventArgs(TilePositionChangedEvent, first));
                    }

                    if (second != null)
                    {
                        second.Position = position;
                        second.RaiseEvent(new RadRoutedEventArgs(TilePositionChangedEvent, second));
                    }
                }
            }
            finally
            {
                this.IsPositionChanging = false;
            }

            if (this.ItemsHost != null)
            {
                this.ItemsHost.InvalidateMeasure();
            }
        }

        private RadTileViewItem ContainerAtPosition(int position)
        {
            IndexesList indexes;
            if (!this.PositionToIndexMap.TryGetValue(position, out indexes) || indexes.VisibleItem < 0)
            {
                return null;
            }

            return this.ItemContainerGenerator.ContainerFromIndex(indexes.VisibleItem) as RadTileViewItem;
        }

        /// <summary>
        /// While the panel's layout is pending it serves the request after its next measure.
        /// </summary>
        private void BringItemIntoView(object item)
        {
            int index = this.Items.IndexOf(item);
            if (index < 0 || this.RequestBringItemIntoView == null)
            {
                return;
            }

            Panel host = this.ItemsHost;
            this.ItemForBringing = host != null && host.IsMeasureValid ? null : item;
            this.RequestBringItemIntoView(this, new TileViewBringIntoViewArgs(index));
        }

        private void OnGeneratorStatusChanged(object sender, EventArgs e)
        {
            if (this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated && this.CanPerformSelection())
            {
                this.SelectionHelper.ResumeExecution();
            }
        }

        /// <summary>
        /// A drag from a tile's header (the template sets DragDropManager.AllowDrag there) drags the
        /// tile itself; the tile view takes the drop events for the time of the drag.
        /// </summary>
        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            UIElement source = e.OriginalSource as UIElement;
            RadTileViewItem tile = source as RadTileViewItem ?? (source == null ? null : source.ParentOfType<RadTileViewItem>());
            if (tile == null || tile.ParentTileView != this || this.ItemsHost == null || !this.IsItemDraggingEnabled || this.DraggingItem != null)
            {
                return;
            }

            this.dragStartPoint = source.TranslatePoint(e.RelativeStartPoint, tile);
            this.DraggingItem = tile;
            this.IsDragging = true;
            Panel.SetZIndex(tile, int.MaxValue);
            this.allowDropBeforeDrag = this.AllowDrop;
            this.SetCurrentValue(AllowDropProperty, true);
            e.Data = tile;
            e.AllowedEffects = DragDropEffects.Move;
            e.Handled = true;
        }

        /// <summary>
        /// The dragged tile follows the pointer. Over another tile (not the maximized one) it takes
        /// that tile's slot, or with IsDockingEnabled marks it for the drop.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            RadTileViewItem tile = this.DraggingItem;
            Panel host = this.ItemsHost;
            if (tile == null || host == null)
            {
                return;
            }

            Point point = e.GetPosition(host);
            this.FollowPointer(tile, point);
            if (this.OnMoveDraggingItem != null)
            {
                this.OnMoveDraggingItem(this, e);
            }

            RadTileViewItem maximized = this.MaximizedContainer;
            RadTileViewItem target = tile == maximized ? null : host.Children.OfType<RadTileViewItem>().FirstOrDefault(t =>
                t != tile && t != maximized && t.Visibility == Visibility.Visible && new Rect((Point)VisualTreeHelper.GetOffset(t), t.RenderSize).Contains(point));
            if (this.IsDockingEnabled)
            {
                this.PossibleDockingPosition = target == null ? (int?)null : target.Position;
            }
            else if (target != null)
            {
                this.MoveTile(tile, target.Position);
                this.FollowPointer(tile, point);
            }

            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            RadTileViewItem tile = this.DraggingItem;
            if (tile == null)
            {
                return;
            }

            int? dockingPosition = this.PossibleDockingPosition;
            this.PossibleDockingPosition = null;
            this.DraggingItem = null;
            this.IsDragging = false;
            this.SetCurrentValue(AllowDropProperty, this.allowDropBeforeDrag);
            tile.ClearValue(Panel.ZIndexProperty);

            // The tile glides from where it was dropped into its slot.
            TranslateTransform transform = GetTranslateTransform(tile);
            Vector dropped = VisualTreeHelper.GetOffset(tile) + new Vector(transform.X, transform.Y);
            transform.X = 0;
            transform.Y = 0;
            if (dockingPosition.HasValue && e.Effects != DragDropEffects.None)
            {
                this.MoveTile(tile, dockingPosition.Value);
            }

            this.AnimateMove(tile, dropped - VisualTreeHelper.GetOffset(tile));
        }

        private void FollowPointer(RadTileViewItem tile, Point point)
        {
            TranslateTransform transform = GetTranslateTransform(tile);
            Vector slot = VisualTreeHelper.GetOffset(tile);
            transform.X = point.X - this.dragStartPoint.X - slot.X;
            transform.Y = point.Y - this.dragStartPoint.Y - slot.Y;
        }

        /// <summary>
        /// Moves the dragged tile to the slot as DragMode says and lays the tiles out at once; the
        /// other tiles that moved glide from their old places.
        /// </summary>
        private void MoveTile(RadTileViewItem tile, int position)
        {
            Panel host = this.ItemsHost;
            Dictionary<RadTileViewItem, Vector> offsets = host.Children.OfType<RadTileViewItem>().Where(t => t != tile).ToDictionary(t => t, t => VisualTreeHelper.GetOffset(t));
            this.ChangePositions(tile.Position, position, this.DragMode == TileViewDragMode.Slide);
            host.UpdateLayout();
            foreach (KeyValuePair<RadTileViewItem, Vector> pair in offsets)
            {
                this.AnimateMove(pair.Key, pair.Value - VisualTreeHelper.GetOffset(pair.Key));
            }
        }

        private void AnimateMove(RadTileViewItem tile, Vector from)
        {
            if (this.IsItemsAnimationEnabled && (from.X != 0.0 || from.Y != 0.0))
            {
                double seconds = this.ReorderingDuration.TimeSpan.TotalSeconds;
                AnimationExtensions.Create().Animate(tile).EnsureDefaultTransforms()
                    .MoveX(0.0, from.X, seconds, 0.0).EaseAll(this.ReorderingEasing)
                    .MoveY(0.0, from.Y, seconds, 0.0).EaseAll(this.ReorderingEasing)
                    .AdjustSpeed().StopFillBehavior().Instance.Begin();
            }
        }
    }
}
