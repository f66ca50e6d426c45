/*
 * The tile list: an ItemsControl whose TileListPanel lays the items out as tiles, group after group
 * and column after column, scrolling sideways. An item that is a Tile is shown as it is; for any
 * other item the list makes a Tile (AutoGeneratingTile may change or cancel it) and keeps the pair
 * in DataItems. A tile that is clicked or tapped toggles its selection; one tile is selected at a
 * time, and SelectedItem and SelectedIndex follow it. The panorama background moves at half the
 * speed of the tiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Input.Touch;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a list of tiles arranged in groups.
    /// </summary>
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_PanoramaBackground", Type = typeof(FrameworkElement))]
    public class RadTileList : ItemsControl
    {
        /// <summary>
        /// The share of the tiles' scrolling that the panorama background follows.
        /// </summary>
        private const double PanoramaSpeed = 0.5;

        /// <summary>
        /// Identifies the TilePlaceHolderSide dependency property.
        /// </summary>
        public static readonly DependencyProperty TilePlaceHolderSideProperty = DependencyProperty.Register(
            "TilePlaceHolderSide", typeof(double), typeof(RadTileList), new PropertyMetadata(160d, OnTilePlaceHolderSideChanged));

        /// <summary>
        /// Identifies the TileReorderMode dependency property.
        /// </summary>
        public static readonly DependencyProperty TileReorderModeProperty = DependencyProperty.Register(
            "TileReorderMode", typeof(TileReorderMode), typeof(RadTileList), new PropertyMetadata(TileReorderMode.InGroup));

        /// <summary>
        /// Identifies the AutoGenerateTile dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoGenerateTileProperty = DependencyProperty.Register(
            "AutoGenerateTile", typeof(bool), typeof(RadTileList), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the CanUserSelect dependency property.
        /// </summary>
        public static readonly DependencyProperty CanUserSelectProperty = DependencyProperty.Register(
            "CanUserSelect", typeof(bool), typeof(RadTileList), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the GroupTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupTemplateProperty = DependencyProperty.Register(
            "GroupTemplate", typeof(DataTemplate), typeof(RadTileList), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the PanoramaBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty PanoramaBackgroundProperty = DependencyProperty.Register(
            "PanoramaBackground", typeof(Brush), typeof(RadTileList), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the SelectedIndex dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex", typeof(int), typeof(RadTileList),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedIndexChanged));

        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(RadTileList),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        private readonly ObservableCollection<TileGroup> tileGroups = new ObservableCollection<TileGroup>();
        private readonly Dictionary<Tile, object> dataItems = new Dictionary<Tile, object>();
        private TileListPanel tileListPanel;
        private FrameworkElement panoramaBackground;
        private bool isUpdatingSelection;

        static RadTileList()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTileList), new FrameworkPropertyMetadata(typeof(RadTileList)));
        }

        /// <summary>
        /// Occurs when a tile has been made for a data item, before it is shown.
        /// </summary>
        public event EventHandler<AutoGeneratingTileEventArgs> AutoGeneratingTile;

        /// <summary>
        /// Gets or sets the side of the square place that a Single tile takes.
        /// </summary>
        public double TilePlaceHolderSide
        {
            get { return (double)GetValue(TilePlaceHolderSideProperty); }
            set { SetValue(TilePlaceHolderSideProperty, value); }
        }

        /// <summary>
        /// Gets or sets where the user may drag the tiles.
        /// </summary>
        public TileReorderMode TileReorderMode
        {
            get { return (TileReorderMode)GetValue(TileReorderModeProperty); }
            set { SetValue(TileReorderModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a tile is made for each item that is not a Tile.
        /// </summary>
        public bool AutoGenerateTile
        {
            get { return (bool)GetValue(AutoGenerateTileProperty); }
            set { SetValue(AutoGenerateTileProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether clicking or tapping a tile selects it.
        /// </summary>
        public bool CanUserSelect
        {
            get { return (bool)GetValue(CanUserSelectProperty); }
            set { SetValue(CanUserSelectProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the header drawn over each group of tiles.
        /// </summary>
        public DataTemplate GroupTemplate
        {
            get { return (DataTemplate)GetValue(GroupTemplateProperty); }
            set { SetValue(GroupTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush drawn behind the tiles, which scrolls slower than they do.
        /// </summary>
        public Brush PanoramaBackground
        {
            get { return (Brush)GetValue(PanoramaBackgroundProperty); }
            set { SetValue(PanoramaBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the index of the selected item, or -1 when none is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item: the data item of the selected tile, or the tile itself.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets the groups the tiles are in, in the order they are shown.
        /// </summary>
        public ObservableCollection<TileGroup> TileGroups
        {
            get { return this.tileGroups; }
        }

        /// <summary>
        /// Gets the generated tiles with the data items they show.
        /// </summary>
        internal Dictionary<Tile, object> DataItems
        {
            get { return this.dataItems; }
        }

        private TileListPanel TilesPanel
        {
            get { return this.tileListPanel ?? (this.tileListPanel = this.GetItemsPanel() as TileListPanel); }
        }

        /// <summary>
        /// Selects the item of the tile when the tile is selected, and clears the selection when the
        /// selected tile is deselected.
        /// </summary>
        internal static void UpdateSelectedItem(Tile tile)
        {
            RadTileList tileList = tile.ParentTileList;
            if (tileList == null || tileList.isUpdatingSelection)
            {
                return;
            }

            object item = tileList.GetItemForTile(tile);
            if (tile.IsSelected)
            {
                tileList.SelectedItem = item;
            }
            else if (Equals(tileList.SelectedItem, item))
            {
                tileList.SelectedItem = null;
            }
        }

        /// <summary>
        /// A tap toggles the selection of the tile, as a click does.
        /// </summary>
        internal static void OnTileTap(Tile tile)
        {
            tile.OnMouseLeftButtonUp();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.tileListPanel = null;
            this.panoramaBackground = this.GetTemplateChild("PART_PanoramaBackground") as FrameworkElement;

            ScrollViewer scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            if (scrollViewer != null)
            {
                TouchManager.RegisterTouchableElement(new TileListTouchableElement(scrollViewer));
            }
        }

        /// <summary>
        /// Makes the tile that shows a data item.
        /// </summary>
        internal Tile GetTileForItem(object item)
        {
            Tile tile = new Tile { DataContext = item };
            this.PrepareContainerForItemOverride(tile, item);
            if (tile.Style == null && this.ItemContainerStyle != null)
            {
                tile.Style = this.ItemContainerStyle;
            }

            return tile;
        }

        /// <summary>
        /// Raises <see cref="AutoGeneratingTile"/>.
        /// </summary>
        protected internal virtual void OnAutoGeneratingTile(AutoGeneratingTileEventArgs e)
        {
            EventHandler<AutoGeneratingTileEventArgs> handler = this.AutoGeneratingTile;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Puts the tile in the group that <paramref name="group"/> names: a TileGroup, or the header
        /// of one, which is made when no group has it yet.
        /// </summary>
        internal void UpdateGroup(object group, Tile tile)
        {
            if (group == null)
            {
                return;
            }

            TileGroup tileGroup = this.tileGroups.FirstOrDefault(g => g.Equals(group) || Equals(g.Header, group))
                ?? group as TileGroup
                ?? new TileGroup { Header = group };

            foreach (TileGroup other in this.tileGroups.Where(g => !ReferenceEquals(g, tileGroup)))
            {
                other.ChildElements.Remove(tile);
            }

            if (!this.tileGroups.Contains(tileGroup))
            {
                this.tileGroups.Add(tileGroup);
            }

            if (!tileGroup.ChildElements.Contains(tile))
            {
                tileGroup.ChildElements.Add(tile);
            }

            if (!ReferenceEquals(tile.Group, tileGroup))
            {
                tile.SuspendHandlers();
                tile.Group = tileGroup;
                tile.ResumeHandlers();
            }
        }

        /// <summary>
        /// Gives a generated tile the selection of the item at <paramref name="index"/>.
        /// </summary>
        internal void UpdateTileState(Tile tile, int index)
        {
            tile.IsSelected = index >= 0 && index == this.SelectedIndex;
        }

        /// <summary>
        /// Moves the panorama background along with the tiles, at its own speed. The background is as
        /// wide as the view plus the way it travels, so it covers the view at every offset.
        /// </summary>
        internal void OnHorizontalOffsetChanged(double offset)
        {
            TileListPanel panel = this.TilesPanel;
            if (this.panoramaBackground == null || panel == null)
            {
                return;
            }

            this.panoramaBackground.Width = panel.ViewportWidth + Math.Max(0, panel.ExtentWidth - panel.ViewportWidth) * PanoramaSpeed;
            this.panoramaBackground.RenderTransform = new TranslateTransform(-offset * PanoramaSpeed, 0);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadTileList));
        }

        /// <summary>
        /// Hands the change of the items to the panel, which makes and removes the tiles itself. Before
        /// the panel is loaded there is nothing to do: it takes all the items when it loads. A move
        /// changes no tile.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            TileListPanel panel = this.TilesPanel;
            if (panel == null || !panel.IsLoaded || e.Action == NotifyCollectionChangedAction.Move)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (TileGroup group in this.tileGroups)
                {
                    group.ChildElements.Clear();
                }

                this.tileGroups.Clear();
                panel.OnItemsSourceChanged();
                return;
            }

            if (e.OldItems != null)
            {
                panel.RemoveTilesFromVisualTree(e.OldItems);
                panel.SynchronizeRealizedAndDataItems(e.OldItems);
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    panel.AddTileToVisualTree(item);
                }
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTileListAutomationPeer(this);
        }

        private static void OnTilePlaceHolderSideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TileListPanel panel = ((RadTileList)d).TilesPanel;
            if (panel != null)
            {
                panel.InvalidateMeasure();
            }
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileList tileList = (RadTileList)d;
            int index = (int)e.NewValue;
            if (!tileList.isUpdatingSelection)
            {
                tileList.SelectedItem = index >= 0 && index < tileList.Items.Count ? tileList.Items[index] : null;
            }
        }

        /// <summary>
        /// Selects the tile of the new item and deselects the others.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTileList tileList = (RadTileList)d;
            tileList.isUpdatingSelection = true;
            tileList.SelectedIndex = tileList.Items.IndexOf(e.NewValue);
            foreach (Tile tile in tileList.Items.OfType<Tile>().Concat(tileList.dataItems.Keys))
            {
                tile.IsSelected = e.NewValue != null && Equals(tileList.GetItemForTile(tile), e.NewValue);
            }

            tileList.isUpdatingSelection = false;
        }

        private object GetItemForTile(Tile tile)
        {
            object item;
            return this.dataItems.TryGetValue(tile, out item) ? item : tile;
        }
    }
}
