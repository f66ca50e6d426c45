/*
 * A tile of a RadTileView: a header (with the maximize toggle) over its content. TileState says
 * whether it is Restored in the grid, Maximized or Minimized beside the maximized tile; the tile
 * view keeps the states of all tiles in step and the TileViewPanel lays them out by state and
 * Position (the tile's slot). The ToggleTileState command, and a click or double click on the
 * header as the tile view's TileStateChangeTrigger says, maximize the tile or restore the
 * maximized one. Dragging the header moves the tile (see RadTileView). A click selects the tile
 * while the tile view's IsSelectionEnabled is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls.TileView;

namespace TORBELOR.Windows.Controls
{
    [TemplatePart(Name = HeaderPartName, Type = typeof(FrameworkElement))]
    public class RadTileViewItem : HeaderedContentControl, ISelectorItem
    {
        public static readonly DependencyProperty TileStateProperty =
            DependencyProperty.Register("TileState", typeof(TileViewItemState), typeof(RadTileViewItem), new FrameworkPropertyMetadata(TileViewItemState.Restored, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTileStateChanged, CoerceTileState));

        public static readonly DependencyProperty RestoredWidthProperty =
            DependencyProperty.Register("RestoredWidth", typeof(double), typeof(RadTileViewItem), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty RestoredHeightProperty =
            DependencyProperty.Register("RestoredHeight", typeof(double), typeof(RadTileViewItem), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty MinimizedWidthProperty =
            DependencyProperty.Register("MinimizedWidth", typeof(double), typeof(RadTileViewItem), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty MinimizedHeightProperty =
            DependencyProperty.Register("MinimizedHeight", typeof(double), typeof(RadTileViewItem), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadTileViewItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        /// <summary>
        /// Raised on the tile (and bubbling) each time its TileState changes.
        /// </summary>
        public static readonly RoutedEvent TileStateChangedEvent =
            EventManager.RegisterRoutedEvent("TileStateChanged", RoutingStrategy.Bubble, typeof(EventHandler<TileStateChangedEventArgs>), typeof(RadTileViewItem));

        private const string HeaderPartName = "PART_Header";

        private int position;
        private FrameworkElement headerPart;
        private Point? headerPressPoint;

        static RadTileViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTileViewItem), new FrameworkPropertyMetadata(typeof(RadTileViewItem)));
            VisibilityProperty.OverrideMetadata(typeof(RadTileViewItem), new FrameworkPropertyMetadata(Visibility.Visible, OnVisibilityChanged));
            CommandManager.RegisterClassCommandBinding(typeof(RadTileViewItem), new CommandBinding(TileViewCommands.ToggleTileState, OnToggleTileStateExecuted));
        }

        public event EventHandler<TileStateChangedEventArgs> TileStateChanged
        {
            add { this.AddHandler(TileStateChangedEvent, value); }
            remove { this.RemoveHandler(TileStateChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the state of the tile: Restored in the grid, Maximized, or Minimized beside
        /// the maximized tile.
        /// </summary>
        public TileViewItemState TileState
        {
            get { return (TileViewItemState)this.GetValue(TileStateProperty); }
            set { this.SetValue(TileStateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the restored tile (a percentage of the view with the tile
        /// view's IsItemsSizeInPercentages); unset (NaN) takes the column width.
        /// </summary>
        public double RestoredWidth
        {
            get { return (double)this.GetValue(RestoredWidthProperty); }
            set { this.SetValue(RestoredWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the restored tile; unset (NaN) takes the row height.
        /// </summary>
        public double RestoredHeight
        {
            get { return (double)this.GetValue(RestoredHeightProperty); }
            set { this.SetValue(RestoredHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the minimized tile; unset (NaN) takes the tile view's
        /// MinimizedColumnWidth.
        /// </summary>
        public double MinimizedWidth
        {
            get { return (double)this.GetValue(MinimizedWidthProperty); }
            set { this.SetValue(MinimizedWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the minimized tile; unset (NaN) takes the tile view's
        /// MinimizedRowHeight.
        /// </summary>
        public double MinimizedHeight
        {
            get { return (double)this.GetValue(MinimizedHeightProperty); }
            set { this.SetValue(MinimizedHeightProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Gets the slot the tile takes in the tile view's layout: row * columns + column in the
        /// grid, the place in the row or column of minimized tiles.
        /// </summary>
        public int Position
        {
            get
            {
                return this.position;
            }

            internal set
            {
                if (this.position != value)
                {
                    this.PreviousPosition = this.position;
                    this.position = value;
                }
            }
        }

        /// <summary>
        /// Gets the slot the tile had before its last move.
        /// </summary>
        public int PreviousPosition { get; private set; }

        /// <summary>
        /// Gets the tile view that holds the tile; null until it is prepared as its container.
        /// </summary>
        public RadTileView ParentTileView { get; internal set; }

        SelectionHelper ISelectorItem.SelectionHelper { get; set; }

        public override void OnApplyTemplate()
        {
            if (this.headerPart != null)
            {
                this.headerPart.MouseLeftButtonDown -= this.OnHeaderMouseLeftButtonDown;
                this.headerPart.MouseLeftButtonUp -= this.OnHeaderMouseLeftButtonUp;
            }

            base.OnApplyTemplate();
            this.headerPart = this.GetTemplateChild(HeaderPartName) as FrameworkElement;
            if (this.headerPart != null)
            {
                this.headerPart.MouseLeftButtonDown += this.OnHeaderMouseLeftButtonDown;
                this.headerPart.MouseLeftButtonUp += this.OnHeaderMouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Maximizes the tile, or restores it when it is the maximized one; the tile view's
        /// MaximizeMode may keep the state.
        /// </summary>
        internal void ToggleTileState()
        {
            TileViewItemState state = this.TileState == TileViewItemState.Maximized ? TileViewItemState.Restored : TileViewItemState.Maximized;
            this.SetCurrentValue(TileStateProperty, state);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            SelectionHelper selectionHelper = ((ISelectorItem)this).SelectionHelper;
            if (!e.Handled && selectionHelper != null && this.ParentTileView != null && this.ParentTileView.IsSelectionEnabled)
            {
                selectionHelper.UpdateSelectionOnUserInteraction(this, SelectionMouseState.Left);
            }
        }

        private static void OnTileStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileViewItem tile = (RadTileViewItem)d;
            TileViewItemState newState = (TileViewItemState)e.NewValue;
            tile.RaiseEvent(new TileStateChangedEventArgs(TileStateChangedEvent, tile, newState, (TileViewItemState)e.OldValue));
            if (tile.ParentTileView != null)
            {
                tile.ParentTileView.OnTileStateChanged(tile, newState);
            }
        }

        /// <summary>
        /// While the tile view is not setting the states itself, MaximizeMode Zero keeps a tile
        /// from being maximized and One keeps the maximized tile maximized.
        /// </summary>
        private static object CoerceTileState(DependencyObject d, object baseValue)
        {
            RadTileViewItem tile = (RadTileViewItem)d;
            RadTileView tileView = tile.ParentTileView;
            TileViewItemState state = (TileViewItemState)baseValue;
            if (tileView != null && !tileView.IsUpdatingTileStates)
            {
                if (state == TileViewItemState.Maximized && tileView.MaximizeMode == TileViewMaximizeMode.Zero)
                {
                    return TileViewItemState.Restored;
                }

                if (state != TileViewItemState.Maximized && tileView.MaximizeMode == TileViewMaximizeMode.One && tile == tileView.MaximizedContainer)
                {
                    return TileViewItemState.Maximized;
                }
            }

            return baseValue;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileViewItem tile = (RadTileViewItem)d;
            SelectionHelper selectionHelper = ((ISelectorItem)tile).SelectionHelper;
            if (selectionHelper != null)
            {
                selectionHelper.UpdateSelection(tile, (bool)e.NewValue);
            }
        }

        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileViewItem tile = (RadTileViewItem)d;
            if (tile.ParentTileView != null)
            {
                tile.ParentTileView.OnTileVisibilityChanged(tile);
            }
        }

        private static void OnToggleTileStateExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((RadTileViewItem)sender).ToggleTileState();
            e.Handled = true;
        }

        private void OnHeaderMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.headerPressPoint = e.GetPosition(this);
            if (e.ClickCount == 2 && this.ParentTileView != null && this.ParentTileView.TileStateChangeTrigger == TileStateChangeTrigger.DoubleClick)
            {
                this.ToggleTileState();
            }
        }

        /// <summary>
        /// A single click toggles when the button goes up near where it went down on the header, so
        /// that the end of a header drag does not.
        /// </summary>
        private void OnHeaderMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point? pressPoint = this.headerPressPoint;
            this.headerPressPoint = null;
            if (pressPoint.HasValue && this.ParentTileView != null && this.ParentTileView.TileStateChangeTrigger == TileStateChangeTrigger.SingleClick)
            {
                Vector moved = e.GetPosition(this) - pressPoint.Value;
                if (Math.Abs(moved.X) <= SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) <= SystemParameters.MinimumVerticalDragDistance)
                {
                    this.ToggleTileState();
                }
            }
        }
    }
}
