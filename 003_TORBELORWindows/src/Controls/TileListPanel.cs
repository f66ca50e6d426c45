/*
 * Lays out tiles in a horizontally scrolling grid split into groups, draws a header overlay behind
 * each group, and lets the user drag tiles to reorder them with animations. On load, or when the
 * items source changes, InitializeState does the setup: it realizes tiles from the owning
 * RadTileList's items, generating tiles for data items when allowed, attaches to the owner's group
 * collection, builds the TileArrangement and adds one overlay per group. Measure refreshes the
 * arrangement's rows and columns. Arrange computes a vertical centering offset, updates scroll
 * state, then places tiles and overlays from their cell, their group's position and the horizontal
 * scroll offset. Drag-over maps the pointer to a group and cell, rewrites display indices,
 * redistributes the tiles and animates the ones that moved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TORBELOR.Windows.DragDrop;
using DragEventArgs = TORBELOR.Windows.DragDrop.DragEventArgs;
using Image = System.Windows.Controls.Image;

namespace TORBELOR.Windows.Controls {
    /// <summary>
    /// The panel is its own IScrollInfo, so a hosting ScrollViewer hands scrolling to it; only the
    /// horizontal axis does anything, and the vertical members are empty or return zero.
    /// </summary>
    public class TileListPanel : VirtualizingPanel, IScrollInfo, IScrollingServiceCore, IScrollingInfo {
        /// <summary>
        /// Passed as a uniform Thickness to ScrollingSettingsBehavior, together with the step size
        /// and step interval below, when auto scrolling is set up in the constructor.
        /// </summary>
        private readonly double autoScrollAreaPadding = 200;
        private readonly double autoScrollStep = 24;
        /// <summary>
        /// Horizontal gap added once per preceding group. The group at index n is shifted right by
        /// n * 50 in tile positions, overlay positions and drag hit testing, and ExtentWidth adds
        /// 50 per group.
        /// </summary>
        private readonly double groupSpacing = 50d;
        private readonly TimeSpan autoScrollTimerInterval =
            TimeSpan.FromSeconds(0.05);
        /// <summary>
        /// Next display index handed to a tile that has none; it also sets tile ZIndex above
        /// short.MaxValue so tiles draw over group overlays, which sit at ZIndex 0.
        /// </summary>
        private int lastDisplayIndex;
        /// <summary>
        /// Side length of one grid cell; 160 is used when no owning RadTileList is found.
        /// </summary>
        private double placeHolderSide => ParentTileList != null
                                              ? ParentTileList.TilePlaceHolderSide
                                              : 160;
        /// <summary>
        /// Shared group given to every realized tile whose Group is null.
        /// </summary>
        private readonly object defaultGroup = new TileGroup() { Header = string.Empty };
        /// <summary>
        /// Tiles that have been added as children and take part in layout; membership stops a tile
        /// from being realized twice.
        /// </summary>
        private readonly HashSet<Tile> realizedItems = new HashSet<Tile>();
        private readonly HashSet<object> realizedGroups = new HashSet<object>();
        /// <summary>
        /// Header overlay for each realized group, kept in step with realizedGroups: both are added
        /// together and removed together.
        /// </summary>
        private readonly Dictionary<object, ContentControl> realizedGroupVisuals = new Dictionary<object, ContentControl>();
        private Size contentExtent = new Size( 0, 0 );
        /// <summary>
        /// Y offset that centers the rows vertically; recomputed on each arrange and added to every
        /// tile's Y, to GetExtent's height and subtracted when mapping drag points to rows.
        /// </summary>
        private double verticalCorrection;
        private Dictionary<Tile, object> dataItems;
        private ObservableCollection<TileGroup> groups;
        private RadTileList parentTileList;
        private readonly Duration reorderAnimationDuration = new Duration( TimeSpan.FromSeconds( 0.2 ) );
        /// <summary>
        /// Caches the owner once ItemsControl.GetItemsOwner returns a RadTileList; a null result is
        /// looked up again on the next access.
        /// </summary>
        private RadTileList ParentTileList => parentTileList ?? ( parentTileList = ItemsControl.GetItemsOwner( this ) as RadTileList );

        /// <summary>
        /// Tile-to-data-item map; when an owner exists its DataItems is read and also stored in the
        /// field, which is what the getter falls back to when no owner is found.
        /// </summary>
        internal Dictionary<Tile, object> DataItems => ParentTileList != null
                                                           ? ( dataItems = ParentTileList.DataItems )
                                                           : dataItems;
        private TileArrangement tileArrangement;
        /// <summary>
        /// Padded layout size, written as a side effect of every AdjustSizeToPadding call and
        /// passed to DistributeTiles during reordering.
        /// </summary>
        private Size availableSpace;
        /// <summary>
        /// Last unpadded size given to MeasureOverride; ViewportWidth reads it for paging and
        /// offset clamping.
        /// </summary>
        private Size viewport;
        private bool canHorizontallyScroll;
        private bool canVerticallyScroll;
        private double horizontalOffset;
        private ScrollViewer scrollOwner;
        

        /// <summary>
        /// Inset removed from the available size before layout; Top also enters the vertical
        /// centering, and the default leaves 30 at the top.
        /// </summary>
        public Thickness Padding {
            get { return ( Thickness ) GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof ( Thickness ), typeof ( TileListPanel ), 
            new PropertyMetadata(new Thickness(0, 30, 0, 0)));

        /// <summary>
        /// Scrolling is horizontal only. The transparent background lets empty areas of the panel
        /// receive pointer and drag events, since WPF does not hit-test a null background. State
        /// that needs the owner is built later, in OnLoaded.
        /// </summary>
        public TileListPanel() {
            CanHorizontallyScroll = true;
            CanVerticallyScroll = false;
            InitializeDragAndDropReordering();
            EnsureBackgroundIsHitTestable();
            InitializeAutoScrollBehavior();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region INITIALIZATION & ARRNAGEMENT

        private void OnLoaded( object sender, RoutedEventArgs e ) {
            // Without an owning RadTileList nothing is built, so tileArrangement stays null and
            // MeasureOverride returns an empty size.
            if ( ParentTileList != null ) InitializeState();
        }

        private void OnUnloaded( object sender, RoutedEventArgs e ) {
	        // Both handlers are detached, so loading the same panel again does not rerun
	        // InitializeState; after that, state is rebuilt only through OnItemsSourceChanged.
	        this.Loaded -= OnLoaded;
	        this.Unloaded -= OnUnloaded;
        }

        /// <summary>
        /// Tiles are realized before groups are bound, and both exist before TileArrangement is
        /// built, because its constructor takes realizedItems and groups.
        /// </summary>
        private void InitializeState() {
            AddTilesToVisualTree();
            InitializeGroups();
            // InitializeTileArrangement returns its argument unpadded, and the next line pads it
            // once, clamped at zero; the overlays are then measured with that padded size.
            availableSpace = InitializeTileArrangement(availableSpace);
            availableSpace = AdjustSizeToPadding(availableSpace);
            AddGroupVisuals(availableSpace);
        }

        private void InitializeAutoScrollBehavior() {
            ScrollingSettingsBehavior.SetIsEnabled(this, true);
            ScrollingSettingsBehavior.SetScrollAreaPadding(this, new Thickness(autoScrollAreaPadding));
            ScrollingSettingsBehavior.SetScrollStep(this, autoScrollStep);
            ScrollingSettingsBehavior.SetScrollStepTime(this, autoScrollTimerInterval);
        }

        /// <summary>
        /// Builds the arrangement only the first time; after that the existing instance is kept and
        /// its inputs are refreshed in MeasureOverride. The padded size passed in is also written
        /// into availableSpace, which the caller then overwrites with the returned unpadded size.
        /// </summary>
        private Size InitializeTileArrangement( Size availableSize ) {
            if ( tileArrangement == null )
                tileArrangement = new TileArrangement(AdjustSizeToPadding(availableSize), realizedItems, placeHolderSide, groups);
            return availableSize;
        }

        private void EnsureBackgroundIsHitTestable() {
            if ( Background == null ) Background = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Desired width is LastColumnIndex * side, for example 5 * 160 = 800. Height is the
        /// available height unless that is infinite, in which case it is RowCount * side, for
        /// example 3 * 160 = 480. Children are not measured here.
        /// </summary>
        protected override Size MeasureOverride( Size availableSize ) {
            if ( tileArrangement != null ) {
                // Must run before LastColumnIndex and RowCount are read below, since Refresh
                // recomputes them from the padded size, the realized tiles, the cell size and the
                // groups.
                tileArrangement.Refresh(AdjustSizeToPadding(availableSize), realizedItems, placeHolderSide, groups);
                var width = tileArrangement.LastColumnIndex * placeHolderSide;
                var height = double.IsPositiveInfinity(availableSize.Height)
                                 ? tileArrangement.RowCount * placeHolderSide
                                 : availableSize.Height;
                viewport = availableSize;
                return new Size(width, height);
            }
            return new Size();
        }

        /// <summary>
        /// Subtracts horizontal and vertical padding, each clamped at zero. For example, 300x200
        /// with the default padding (0,30,0,0) gives 300x170, and a height of 20 gives 0. The
        /// result is also stored in availableSpace.
        /// </summary>
        private Size AdjustSizeToPadding( Size availableSize ) {
            var newSizeWidth = availableSize.Width - ( Padding.Left + Padding.Right );
            var newSizeHeight = availableSize.Height - ( Padding.Top + Padding.Bottom );
            return availableSpace = new Size(newSizeWidth > 0 ? newSizeWidth : 0, newSizeHeight > 0 ? newSizeHeight : 0);
        }

        /// <summary>
        /// Binds only when no collection is held: the owner's TileGroups if there is an owner,
        /// otherwise a private empty collection. ClearItems detaches the handler and nulls the
        /// field, so rebinding does not subscribe twice.
        /// </summary>
        private void InitializeGroups() {
            if ( groups == null ) {
                if ( ParentTileList != null ) {
                    groups = ParentTileList.TileGroups;
                }
                else {
                    groups = new ObservableCollection<TileGroup>();
                }
                // The owner's TileGroups can be null, in which case no change handler is attached.
                if ( groups != null ) {
                    groups.CollectionChanged += OnGroupsCollectionChanged;
                }
            }
        }

        private void OnGroupsCollectionChanged( object sender, NotifyCollectionChangedEventArgs e ) {
            // Only additions are handled, and only the first new item per event; removed groups
            // lose their overlays through RemoveGroupFromVisualTree.
            if ( e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null ) {
                AddGroupVisual( e.NewItems[ 0 ] as TileGroup );
            }
        }

        /// <summary>
        /// Same steps as AddGroupVisuals for a single group, but the overlay is not measured here.
        /// </summary>
        private void AddGroupVisual( TileGroup newTileGroup ) {
            if ( newTileGroup != null && !realizedGroups.Contains(newTileGroup) ) {
                realizedGroups.Add(newTileGroup);
                var overlay = PrepareGroupOverlay( newTileGroup );
                // ZIndex 0 keeps the overlay beneath the tiles, whose ZIndex starts at
                // short.MaxValue.
                overlay.SetValue(ZIndexProperty, 0);
                realizedGroupVisuals.Add(newTileGroup, overlay);
                AddInternalChild( overlay );
            }
        }

        private void AddGroupVisuals( Size availableSize ) {
            foreach ( var group in groups ) {
                if ( group != null && !realizedGroups.Contains(group) ) {
                    realizedGroups.Add(group);
                    var overlay = PrepareGroupOverlay( group );
                    overlay.SetValue(ZIndexProperty, 0);
                    realizedGroupVisuals.Add(group, overlay);
                    AddInternalChild( overlay );
                    // Measured right away because MeasureOverride never measures the overlays.
                    overlay.Measure( availableSize );
                }
            }
        }

        /// <summary>
        /// The group object itself is the content and is rendered by the owner's GroupTemplate, so
        /// an owner must exist when this runs.
        /// </summary>
        private ContentControl PrepareGroupOverlay( object groupContent ) {
            return new ContentControl {
                                          Content = groupContent,
                                          HorizontalContentAlignment = HorizontalAlignment.Stretch,
                                          VerticalContentAlignment = VerticalAlignment.Stretch,
                                          ContentTemplate = ParentTileList.GroupTemplate
                                      };
        }

        private void AddTilesToVisualTree()
        {
            // Goes through the owner's Items in order, so display indices are handed out in item
            // order to tiles that have none.
            for (var i = 0; i < ParentTileList.Items.Count; i++) {
                var item = ParentTileList.Items[i];
                AddTileToVisualTree(item);
            }
        }


        /// <summary>
        /// Resolves an item to a tile. A Tile is used directly, a data item already in DataItems
        /// reuses its tile, and any other item may get a generated tile. Nothing happens for a null
        /// result or an already realized tile. Otherwise the tile gets the owner's theme, is
        /// reported to the owner's group handling, becomes a child if it is not one yet, and
        /// receives a default group, a display index and a ZIndex.
        /// </summary>
        internal void AddTileToVisualTree( object item ) {
            Tile tile;
            if ( item is Tile ) {
                tile = item as Tile;
            }
            else {
                // ContainsValue scans every value, using the default equality comparer.
                tile = !DataItems.ContainsValue(item) ? TryAutogenerateTile(item) : GetTileForDataItem(item);
            }
            if ( tile != null && !realizedItems.Contains(tile) ) {
                StyleManager.SetThemeFromParent(tile, ParentTileList);
                if ( ParentTileList != null ) {
                    ParentTileList.UpdateGroup(tile.Group, tile);
                }
                if ( !Children.Contains(tile) ) AddInternalChild( tile );
                SetTileGroup( tile );
                SetTileDisplayIndex( tile );
                // Uses the counter after SetTileDisplayIndex. The first new tile gets DisplayIndex
                // 0, the counter becomes 1 and its ZIndex becomes 1 + 32767 = 32768. A tile that
                // already had an index leaves the counter alone and gets the current value.
                tile.SetValue(ZIndexProperty, lastDisplayIndex + short.MaxValue);
                realizedItems.Add( tile );
            }
        }


        /// <summary>
        /// Tiles are never generated; a data item is generated when there is no owner or when the
        /// owner's AutoGenerateTile is true. TryAutogenerateTile also requires an owner, so in
        /// practice only the second case applies.
        /// </summary>
        private bool ShouldGenerateTile(object item) {
            return ParentTileList != null ? !( item is Tile ) && ParentTileList.AutoGenerateTile : !( item is Tile );
        }

        /// <summary>
        /// The owner builds the tile and raises AutoGeneratingTile. If a handler sets Cancel, null
        /// is returned and the item gets no tile. Otherwise the pair is recorded in DataItems and
        /// the tile state is updated from the item's position in Items.
        /// </summary>
        private Tile TryAutogenerateTile( object item ) {
            if ( ParentTileList != null && ShouldGenerateTile( item ) ) {
                var autogeneratedTile = ParentTileList.GetTileForItem(item);
                var eventArgs = new AutoGeneratingTileEventArgs( autogeneratedTile );
                ParentTileList.OnAutoGeneratingTile( eventArgs );
                if ( !eventArgs.Cancel ) {
                    DataItems.Add( autogeneratedTile, item );
                    parentTileList.UpdateTileState(autogeneratedTile, ParentTileList.Items.IndexOf(item));
                    return autogeneratedTile;
                }
            }
            return null;
        }

        private void SetTileGroup(Tile tile) {
            if ( tile.Group == null ) {
                tile.Group = defaultGroup;
            }
        }

        /// <summary>
        /// Only tiles without an index get one, in the order they are realized. For example, three
        /// new tiles get 0, 1 and 2 and leave the counter at 3.
        /// </summary>
        private void SetTileDisplayIndex( Tile tile ) {
            if ( tile.DisplayIndex == null ) {
                tile.DisplayIndex = lastDisplayIndex;
                ++lastDisplayIndex;
            }
        }

        #endregion

        #region CHILD ELEMENTS (TILES) CLEANUP

        /// <summary>
        /// Removes only the children; the tracking sets and DataItems are cleaned separately by
        /// SynchronizeRealizedAndDataItems, which still needs the DataItems mapping to find tiles.
        /// </summary>
        internal void RemoveTilesFromVisualTree( IList itemsToRemove ) {
            foreach ( var item in itemsToRemove ) {
                RemoveGeneratedItem(item);
            }
        }

        /// <summary>
        /// Acts only when the panel is an items host. The item is either a Tile or a data item
        /// found through DataItems. The tile is removed from the children and from its group's
        /// ChildElements, and a group left empty is removed together with its overlay.
        /// </summary>
        private void RemoveGeneratedItem( object itemToRemove ) {
            if ( IsItemsHost ) {
                var tileToRemove = itemToRemove as Tile ?? GetTileForDataItem(itemToRemove);
                if ( tileToRemove != null ) {
                    var group = tileToRemove.Group as TileGroup;
                    if ( Children.Contains( tileToRemove ) ) {
                        var childIndex = Children.IndexOf( tileToRemove );
                        RemoveInternalChildRange( childIndex, 1 );
                        group.ChildElements.Remove( tileToRemove );
                    }
                    if ( group.ChildElements.Count == 0) {
                        RemoveGroupFromVisualTree(group);
                    }
                }
            }
        }

        /// <summary>
        /// Expects the group to have an entry in realizedGroupVisuals; the indexer throws
        /// KeyNotFoundException otherwise. The group is removed from the owner's TileGroups, the
        /// realized set, the children and the overlay map.
        /// </summary>
        private void RemoveGroupFromVisualTree( TileGroup @group ) {
            if ( ParentTileList != null ) {
                ParentTileList.TileGroups.Remove( @group );
            }
            realizedGroups.Remove(group);
            var overlay = realizedGroupVisuals[ group ];
            if ( overlay != null && Children.Contains( overlay ) ) {
                var internalChildIndex = Children.IndexOf( overlay );
                RemoveInternalChildRange( internalChildIndex, 1 );
            }
            realizedGroupVisuals.Remove( group );
        }

        /// <summary>
        /// For each item the realized set is cleaned before DataItems, because
        /// SynchronizeRealizedItems finds a data item's tile through the DataItems mapping that
        /// SynchronizeDataItems removes.
        /// </summary>
        internal void SynchronizeRealizedAndDataItems( IList itemsToRemove ) {
            foreach ( var item in itemsToRemove ) {
                SynchronizeRealizedItems( item );
                SynchronizeDataItems( item );
            }
        }

        private void SynchronizeRealizedItems( object item ) {
            var tileToRemove = item as Tile ?? GetTileForDataItem(item);
            // tileToRemove is null when a data item has no mapped tile; Contains then returns
            // false and nothing is removed.
            if ( realizedItems.Contains( tileToRemove ) ) {
                realizedItems.Remove( tileToRemove );
            }
        }
      

        private void SynchronizeDataItems( object item ) {
            var tileToRemove = item as Tile;
            if ( tileToRemove != null ) {
                if ( DataItems.ContainsKey( tileToRemove ) ) {
					DataItems.Remove( tileToRemove );
                }
            }
            else {
                var tileToRemove2 = GetTileForDataItem(item);
                if ( tileToRemove2 != null ) DataItems.Remove( tileToRemove2 );
            }
        }

        /// <summary>
        /// ContainsValue matches with Equals, but the key search below compares with ==, which for
        /// object is reference equality. Only the identical instance finds its tile; an equal but
        /// distinct object returns null.
        /// </summary>
        private Tile GetTileForDataItem( object dataItem ) {
            if ( DataItems.ContainsValue( dataItem ) ) {
                var tileForRemoval = DataItems.Keys.FirstOrDefault(k => DataItems[k] == dataItem);
                if ( tileForRemoval != null ) return tileForRemoval;
            }
            return null;
        }
        #endregion CHILD ELEMENTS (TILES) CLEANUP

        /// <summary>
        /// Order matters. The vertical correction comes first because GetExtent and every tile Y
        /// use it. Scroll info is next, so the offset is re-clamped before tiles and overlays
        /// subtract HorizontalOffset.
        /// </summary>
        protected override Size ArrangeOverride( Size finalSize ) {
            CalculateVerticalCorrection( finalSize );
            InvalidateScrollInfo( finalSize );
            ArrangeTiles( );
            ArrangeGroupOverlays( finalSize );
            return finalSize;
        }

        /// <summary>
        /// The offset is re-clamped only when the extent changed, while the ScrollOwner is notified
        /// on every arrange.
        /// </summary>
        private void InvalidateScrollInfo( Size availableSize ) {
            var calculatedExtent = GetExtent();
            if ( calculatedExtent != contentExtent ) {
                contentExtent = calculatedExtent;
                RefreshOffset(  );
            }
            InvalidateScrollOwner(  );
        }

        private void CalculateVerticalCorrection( Size finalSize ) {
            if ( tileArrangement != null ) {
                // For example, Padding.Top 30, height 600 and 3 rows of 160 give (30 + 600 - 480)
                // / 2 = 75. The value turns negative when the rows are taller than the panel.
                verticalCorrection = ( Padding.Top + finalSize.Height - tileArrangement.RowCount * placeHolderSide ) / 2 ;
            }
        }

        /// <summary>
        /// Used only to detect a change in extent. Width is LastColumnIndex * side and height is
        /// RowCount * side plus the correction. It reads the owner's cell size directly, so an
        /// owner must exist. The IScrollInfo extent properties compute their own values.
        /// </summary>
        private Size GetExtent( ) {
            if ( tileArrangement != null ) {
                return new Size(
                    tileArrangement.LastColumnIndex * ParentTileList.TilePlaceHolderSide,
                    ( ParentTileList.TilePlaceHolderSide * tileArrangement.RowCount ) + verticalCorrection
                    );
            }
            return new Size(  );
        }

        private void InvalidateScrollOwner( ) {
            if ( ScrollOwner != null ) {
                ScrollOwner.InvalidateScrollInfo(  );
            }
        }

        private void RefreshOffset( ) {
            SetHorizontalOffset( HorizontalOffset );
        }

        private void ArrangeGroupOverlays( Size availableSize ) {
            // Local accumulator for group spacing; it shadows the scroll-offset field, which is
            // read through HorizontalOffset below.
            double horizontalOffset = 0;
            // Overlays are placed in realizedGroups iteration order, and only groups with a
            // non-empty placement add spacing. For example, the second placed group with cells X 4
            // and width 3, side 160 and scroll 100 gets x = 50 + 640 - 100 = 590, width 50 + 480 =
            // 530 and the full height.
            foreach ( var group in realizedGroups ) {
                var groupPlacementRect = tileArrangement.GetPlacementRectangle( group );
                if ( groupPlacementRect != Rect.Empty ) {
                    var overlay = realizedGroupVisuals[ group ];
                    var overlayRect =
                        new Rect(
                            horizontalOffset + ( placeHolderSide * groupPlacementRect.X ) -
                            HorizontalOffset ,
                            0,
                            groupSpacing + ( groupPlacementRect.Width * placeHolderSide ),
                            availableSize.Height);
                    overlay.Arrange( overlayRect );
                    horizontalOffset += groupSpacing;
                }
            }
        }

        /// <summary>
        /// Only tiles listed in some group's OrderedChildElements are arranged, at their committed
        /// Row and Column. Clearing RenderTransform drops any leftover reorder translation so the
        /// tile sits exactly at its new slot.
        /// </summary>
        private void ArrangeTiles( ) {
            if ( groups != null ) {
                foreach ( var group in groups ) {
                    foreach ( var tile in group.OrderedChildElements ) {
                        var size = CalculateArrangeSize( tile );
                        var point = CalculateTileLocation( tile );
                        tile.RenderTransform = null;
                        tile.Arrange( new Rect( point, size ) );
                    }
                }
            }
        }

        /// <summary>
        /// Size in cells: Double is 2x1, Quadruple 2x2 and anything else 1x1. With side 160 a
        /// Double tile is 320x160.
        /// </summary>
        private Size CalculateArrangeSize( Tile tile ) {
            if ( tile.TileType == TileType.Double ) {
                return new Size( placeHolderSide * 2, placeHolderSide );
            }
            if ( tile.TileType == TileType.Quadruple ) {
                return new Size( placeHolderSide * 2, placeHolderSide * 2 );
            }
            return new Size( placeHolderSide, placeHolderSide );
        }

        /// <summary>
        /// Target position from NewColumn and NewRow, used as the end point of reorder animations.
        /// </summary>
        internal Point CalculateTileNewLocation( Tile tile ) {
            int column = tile.NewColumn;
            var row = tile.NewRow;
            var groupOffset = GetGroupOffset(tile);
            return CalculateTileLocation( column, row, groupOffset );
        }

        /// <summary>
        /// The offset is the group's index times the spacing, so the third group gets 100. A tile
        /// found in no group gets 0, the same as the first group.
        /// </summary>
        private double GetGroupOffset( Tile tile ) {
            double groupOffset = 0;
            foreach ( var group in groups ) {
                if ( group.ChildElements.Contains( tile ) ) return groupOffset;
                groupOffset += groupSpacing;
            }
            return 0;
        }

        internal Point CalculateTileLocation( Tile tile ) {
            var column = tile.Column;
            var row = tile.Row;
            var groupOffset = GetGroupOffset(tile);
            return CalculateTileLocation( column, row, groupOffset );
        }

        /// <summary>
        /// For example, group offset 50, column 2, row 1, side 160, scroll 100 and correction 75
        /// give (50 + 320 - 100, 160 + 75) = (270, 235).
        /// </summary>
        internal Point CalculateTileLocation( int column, int row , double groupOffset) {
            return new Point(
                groupOffset + ( column * placeHolderSide ) - HorizontalOffset,
                ( row * placeHolderSide ) + verticalCorrection);
        }

        /// <summary>
        /// Full rebuild: tracking state is cleared, every child (tiles and overlays) is removed,
        /// and setup runs again. The existing TileArrangement is kept, with its LastColumnIndex
        /// reset.
        /// </summary>
        internal void OnItemsSourceChanged() {
            ClearItems();
            RemoveInternalChildRange( 0, Children.Count );
            InitializeState();
        }

        private void ClearItems() {
            // Detached before the reference is dropped, so the old collection no longer raises
            // events into this panel.
            if ( groups != null ) groups.CollectionChanged -= OnGroupsCollectionChanged;
            groups = null;
            lastDisplayIndex = 0;
            if ( tileArrangement != null ) tileArrangement.LastColumnIndex = 0;
            if ( realizedGroups != null ) realizedGroups.Clear();
            if ( realizedGroupVisuals != null ) realizedGroupVisuals.Clear();
            if ( realizedItems != null ) realizedItems.Clear();
            // Clears the dictionary last read from the owner through DataItems, or the local one
            // when there is no owner.
            if ( dataItems != null ) dataItems.Clear();
        }

        #region IScrollInfo members
        public bool CanHorizontallyScroll {
            get { return canHorizontallyScroll; }
            set { canHorizontallyScroll = value; }
        }

        public bool CanVerticallyScroll {
            get { return canVerticallyScroll; }
            set { canVerticallyScroll = value; }
        }

        /// <summary>
        /// RowCount * side, without the vertical correction that GetExtent adds.
        /// </summary>
        public double ExtentHeight {
            get { return tileArrangement != null ? tileArrangement.RowCount * placeHolderSide : 0;  }
        }

        /// <summary>
        /// (LastColumnIndex + 1) * side plus 50 per group. For example, LastColumnIndex 9, side 160
        /// and 3 groups give 1600 + 150 = 1750. This width sets the largest offset
        /// SetHorizontalOffset allows.
        /// </summary>
        public double ExtentWidth {
            get {
                double groupsWidth = 0;
                if ( groups != null ) {
                    groupsWidth = groupSpacing * groups.Count();
                }
                return tileArrangement != null ? ( tileArrangement.LastColumnIndex + 1 ) * placeHolderSide  + groupsWidth : 0;
            }
        }

        public double HorizontalOffset => horizontalOffset;

        /// <summary>
        /// Vertical line, page and offset requests are ignored because only horizontal scrolling is
        /// supported.
        /// </summary>
        public void LineDown( ) { }

        public void LineLeft( ) {
            SetHorizontalOffset( horizontalOffset - placeHolderSide );
        }

        public void LineRight( ) {
            SetHorizontalOffset( horizontalOffset + placeHolderSide );
        }

        public void LineUp( ) { }

        /// <summary>
        /// Returns the rectangle unchanged and does not scroll to bring the visual into view.
        /// </summary>
        public Rect MakeVisible( Visual visual, Rect rectangle ) {
            return rectangle;
        }

        /// <summary>
        /// The vertical wheel is mapped to the horizontal axis: down and right move one cell right,
        /// up and left move one cell left.
        /// </summary>
        public void MouseWheelDown( ) {
            LineRight( );
        }

        public void MouseWheelLeft( ) {
            LineLeft( );
        }

        public void MouseWheelRight( ) {
            LineRight( );
        }

        public void MouseWheelUp( ) {
            LineLeft( );
        }

        public void PageDown( ) {

        }

        /// <summary>
        /// Pages by ViewportWidth, the unpadded width given to the last measure.
        /// </summary>
        public void PageLeft( ) {
            SetHorizontalOffset( horizontalOffset - ViewportWidth );
        }

        public void PageRight( ) {
            SetHorizontalOffset( horizontalOffset + ViewportWidth );
        }

        public void PageUp( ) {

        }

        public ScrollViewer ScrollOwner {
            get { return scrollOwner; }
            set { scrollOwner = value; }
        }

        /// <summary>
        /// Clamps to the range 0 to ExtentWidth - ViewportWidth. For example, with extent 1750 and
        /// viewport 800, 2000 becomes 950 and -20 becomes 0, and a viewport wider than the extent
        /// always gives 0. Invalidating measure leads to a new arrange, which repositions
        /// everything with the new offset. The owner is then notified, so an owner must exist.
        /// </summary>
        public void SetHorizontalOffset( double offset ) {
            var correctedOffset = Math.Min( offset, ExtentWidth - ViewportWidth );
            correctedOffset = Math.Max( 0, correctedOffset );
            horizontalOffset = correctedOffset;
            InvalidateMeasure( );
            ParentTileList.OnHorizontalOffsetChanged( correctedOffset );
        }

        public void SetVerticalOffset( double offset ) { }

        public double VerticalOffset => 0;

        public double ViewportHeight => viewport.Height;

        public double ViewportWidth => viewport.Width;

        #endregion IScrollInfo members

        /// <summary>
        /// Translates a point into this panel's own coordinates, so the point comes back unchanged.
        /// </summary>
        System.Windows.Point IScrollingInfo.TransformFromDropTargetToViewPort( System.Windows.Point positionInDropTarget ) {
            return TranslatePoint( positionInDropTarget, this );
        }

        /// <summary>
        /// Auto scrolling during a drag moves the horizontal offset through SetHorizontalOffset;
        /// the vertical request reaches the empty SetVerticalOffset.
        /// </summary>
        void IScrollingServiceCore.ScrollHorizontal( double offsetX ) {
            SetHorizontalOffset( offsetX );
        }

        void IScrollingServiceCore.ScrollVertical( double offsetY ) {
            SetVerticalOffset( offsetY );
        }

        #region DRAG AND DROP REORDERING
        /// <summary>
        /// All reordering runs through DragDropManager handlers attached to this panel; AllowDrop
        /// lets it act as its own drop target.
        /// </summary>
        private void InitializeDragAndDropReordering() {
            AllowDrop = true;
            DragDropManager.AddDragInitializeHandler(this,OnDragInitialize);
            DragDropManager.AddDragOverHandler(this, OnDragOver);
            DragDropManager.AddDropHandler(this, OnTileDrop);
            DragDropManager.AddDragDropCompletedHandler(this, OnDragCompleted);
            DragDropManager.AddDragLeaveHandler(this, OnDragLeave);
            DragDropManager.AddDragEnterHandler(this, OnDragEnter);
        }

        /// <summary>
        /// Tile being dragged; set when a drag starts on a tile and cleared when the drag
        /// completes. While it is set, the tile is hidden and skipped by AnimateTiles.
        /// </summary>
        internal Tile DraggedTile { get; set; }

        /// <summary>
        /// A drag starts only when reordering is allowed and the source is a Tile. The drag visual
        /// is a 60 percent opaque Grid of the tile's size, painted with a snapshot of the tile.
        /// </summary>
        internal void OnDragInitialize( object sender, DragInitializeEventArgs args ) {
            if ( IsReorderDisabled() ) return;
            DraggedTile = args.OriginalSource as Tile;
            if ( DraggedTile == null ) return; 
            var dragBrush = StartDragForATile();
            args.AllowedEffects = System.Windows.DragDropEffects.Move;
            args.DragVisual = new Grid() { Opacity = 0.6, Background = dragBrush, Height = DraggedTile.ActualHeight, Width = DraggedTile.ActualWidth };
        }

        /// <summary>
        /// The snapshot is taken before the opacity drops to 0, so the image shows the tile's
        /// content. The starting cell is recorded so drag-over reacts only once the pointer reaches
        /// another cell.
        /// </summary>
        internal ImageBrush StartDragForATile() {
            var tileInAnImage = FrameworkElementToImageConverter.ToImage( DraggedTile );
            var dragBrush = new ImageBrush { ImageSource = tileInAnImage.Source };
            DraggedTile.Opacity = 0;
            oldTargetRow = DraggedTile.Row;
            oldTargetColumn = DraggedTile.Column;
            return dragBrush;
        }

        /// <summary>
        /// Last cell and group under the pointer; they persist between drag-over events so work is
        /// done only when these change.
        /// </summary>
        int oldTargetRow = 0, oldTargetColumn = 0;
        TileGroup dropTargetGroup = null;
        internal void OnDragOver( object sender, DragEventArgs args ) {
            if ( IsReorderDisabled() ) return;
            var dragOverPoint = args.GetPosition( this );
            int targetGroupIndex = tileArrangement.GetTargetGroupIndex(dragOverPoint, groupSpacing, placeHolderSide, HorizontalOffset);
            // A group index beyond the collection leaves dropTargetGroup at its previous value.
            if ( groups != null && groups.Count > targetGroupIndex ) {
                dropTargetGroup = groups[ targetGroupIndex ];
            }
            // For example, x 500 in group 1 with scroll 100 and side 160 gives (500 - 50 + 100) /
            // 160 = 3.4, so column 3. y 300 with correction 75 gives 1.4, so row 1. The int cast
            // truncates toward zero, so -0.5 also maps to 0.
            int targetColumn = (int)( ( dragOverPoint.X - ( targetGroupIndex * groupSpacing ) + HorizontalOffset ) / placeHolderSide );
            int targetRow = (int)( ( dragOverPoint.Y - verticalCorrection ) / placeHolderSide );
            // && binds tighter than ||, so the group test applies only when a tile is being
            // dragged; any cell change also triggers a reorder.
            if ( targetColumn != oldTargetColumn || targetRow != oldTargetRow || DraggedTile != null && dropTargetGroup != DraggedTile.Group as TileGroup ) {
                oldTargetRow = targetRow;
                oldTargetColumn = targetColumn;
                AnimateReorder( targetRow, targetColumn , dropTargetGroup);
            }
        }

        /// <summary>
        /// Returns early when no tile or group is being dragged, or in InGroup mode when the
        /// pointer is over another group. Otherwise the index gap is closed in the source group, a
        /// slot is opened at the target index among all realized tiles, and the tile takes that
        /// slot. For example, with group tiles at 0 to 6 visited in order, dragging index 2 to 5
        /// turns 3, 4, 5 into 2, 3, 4, leaves 6 as 6 and gives the dragged tile 5.
        /// </summary>
        private void AnimateReorder( int targetRow, int targetColumn , object targetGroupKey ) {
            if ( DraggedTile == null || DraggedTile.Group == null || !DraggedTile.Group.Equals(targetGroupKey ) && ParentTileList.TileReorderMode == TileReorderMode.InGroup ) return;
            var displayIndex = tileArrangement.DisplayIndexFromPosition( targetRow, targetColumn );
            var group = groups.FirstOrDefault( g => g == DraggedTile.Group as TileGroup );
            
            // The filter reads DraggedTile.DisplayIndex for each element, and the dragged tile is
            // itself decremented during this loop; the > 0 check keeps index 0 from going
            // negative.
            foreach ( var tile in group.OrderedChildElements.Where(t => t.DisplayIndex >= DraggedTile.DisplayIndex ) ) {
                if ( tile.DisplayIndex > 0 ) tile.DisplayIndex = tile.DisplayIndex - 1;
            }
            foreach ( var tile in realizedItems ) {
                if ( tile.DisplayIndex >= displayIndex ) tile.DisplayIndex = tile.DisplayIndex + 1;
            }
            DraggedTile.DisplayIndex = displayIndex;
            var sourceGroup = DraggedTile.Group as TileGroup;
            // A tile moved to another group leaves its source group's ChildElements, and a source
            // group left empty is removed together with its overlay.
            if ( sourceGroup != dropTargetGroup ) {
                sourceGroup.ChildElements.Remove( DraggedTile );
                if ( sourceGroup.ChildElements.Count == 0 ) RemoveGroupFromVisualTree( sourceGroup );
                DraggedTile.Group = dropTargetGroup;
            }
            // Recomputes the layout with the padded size; AnimateTiles then compares each tile's
            // Row and Column with NewRow and NewColumn to find the tiles that moved.
            tileArrangement.DistributeTiles( availableSpace, realizedItems, placeHolderSide, true );
            AnimateTiles( realizedItems );
        }

        /// <summary>
        /// The indices were already rewritten during drag-over, so a drop only restores the dragged
        /// tile.
        /// </summary>
        internal void OnTileDrop( object sender, DragEventArgs args ) {
            RestoreDraggedTile();
        }

        private bool IsReorderDisabled()
        {
	        return ParentTileList.TileReorderMode == TileReorderMode.None;
        }

        /// <summary>
        /// Runs on both drop and drag completion, and the second run repeats the same assignments.
        /// Invalidating measure and arrange makes ArrangeTiles put every tile at its committed cell
        /// and clear animation transforms.
        /// </summary>
        internal void RestoreDraggedTile() {
            if ( IsReorderDisabled() ) return;
            if (DraggedTile != null)
            {
	            // In InGroup mode the tile keeps its group, because AnimateReorder refused moves
	            // across groups.
	            if ( ParentTileList.TileReorderMode != TileReorderMode.InGroup )
	            {
					DraggedTile.Group = dropTargetGroup;
				}
	            DraggedTile.Opacity = 1;
	            InvalidateMeasure();
	            InvalidateArrange();
            }
        }

        /// <summary>
        /// DraggedTile is cleared after the restore, because RestoreDraggedTile needs it.
        /// </summary>
        private void OnDragCompleted( object sender, DragDropCompletedEventArgs args ) {
            RestoreDraggedTile();
            DraggedTile = null;
        }

        /// <summary>
        /// Only tiles whose cell changes are animated; the dragged tile is skipped because it is
        /// hidden while the drag visual follows the pointer.
        /// </summary>
        private void AnimateTiles( IEnumerable<Tile> tiles ) {
            foreach ( var tile in tiles ) {
                var newLocation = tile.Row != tile.NewRow || tile.Column != tile.NewColumn;
                if ( newLocation && tile != DraggedTile ) {
                    AnimateTile( tile );
                }
            }
        }
        /// <summary>
        /// Start is the committed cell and end is the new cell. OldLocation is captured only when
        /// the tile has no TranslateTransform, so a tile moved twice before the next arrange keeps
        /// its first start point. Row and Column are committed at the end, so the next comparison
        /// starts from the new cell.
        /// </summary>
        private void AnimateTile(Tile tile) {
            var startPoint = CalculateTileLocation( tile );
            var animateToPoint = CalculateTileNewLocation( tile );
            if  (!( tile.RenderTransform is TranslateTransform ) ) {
                tile.OldLocation = startPoint;
            }
            
            // A move within one row or column slides straight. Otherwise the tile drops in from
            // above when its new row is 0, and rises from below for any other row.
            if ( tile.NewRow == tile.Row || tile.NewColumn == tile.Column ) {
                AnimateAtTheSameRowOrColumn( tile, animateToPoint );
            }
            else if ( tile.NewRow == 0 ) {
                AnimateToDifferentRowOrColumn( tile, animateToPoint, false );
            }
            else {
                AnimateToDifferentRowOrColumn( tile, animateToPoint, true );
            }
            
            tile.Row = tile.NewRow;
            tile.Column = tile.NewColumn;
        }

        /// <summary>
        /// X jumps at once to the final horizontal delta, while Y and a clip both move over 0.2 s.
        /// Rising, Y goes from deltaY + height to deltaY; falling, Y starts at deltaY - height, and
        /// because the animation has no From it begins from that current value. The clip starts one
        /// tile height off the tile and ends at 0, so the tile is revealed as it slides one tile
        /// height into place.
        /// </summary>
        private void AnimateToDifferentRowOrColumn( Tile tile, Point animateToPoint, bool animateUp ) {
            var deltaX = animateToPoint.X - tile.OldLocation.X;
            var deltaY = animateToPoint.Y - tile.OldLocation.Y;
            tile.RenderTransform = new TranslateTransform();
            var transform = tile.RenderTransform as TranslateTransform;
            transform.X = deltaX;
            var translateStoryboard = new Storyboard();
            var yTranslateAnimation = new DoubleAnimation();
            var clipYTranslateAnimation = new DoubleAnimation();
            if ( animateUp ) {
                yTranslateAnimation.From = deltaY + tile.ActualHeight;
                clipYTranslateAnimation.From = -tile.ActualHeight;
                clipYTranslateAnimation.To = 0;
            }
            else {
                transform.Y = deltaY - tile.ActualHeight;
                clipYTranslateAnimation.From = tile.ActualHeight;
                clipYTranslateAnimation.To = 0;
            }

            var clip = new RectangleGeometry() { Rect = new Rect( 0, 0, tile.ActualWidth, tile.ActualHeight ) };
            tile.Clip = clip;
            var clipTransform = new TranslateTransform();
            clip.Transform = clipTransform;
            yTranslateAnimation.To = deltaY;
            yTranslateAnimation.Duration = reorderAnimationDuration;
            clipYTranslateAnimation.Duration = reorderAnimationDuration;
            translateStoryboard.Children.Add( yTranslateAnimation );
            translateStoryboard.Children.Add( clipYTranslateAnimation );
            yTranslateAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };
            clipYTranslateAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };
            Storyboard.SetTarget( yTranslateAnimation, transform );
            Storyboard.SetTarget( clipYTranslateAnimation, clipTransform );
            Storyboard.SetTargetProperty(yTranslateAnimation, new PropertyPath("Y"));
            Storyboard.SetTargetProperty(clipYTranslateAnimation, new PropertyPath("Y"));
            tile.RenderTransform.BeginAnimation( TranslateTransform.YProperty, yTranslateAnimation );
            tile.Clip.Transform.BeginAnimation(TranslateTransform.YProperty, clipYTranslateAnimation);
        }

        /// <summary>
        /// A fresh transform starts at zero, so the tile slides from its laid-out position by the
        /// deltas measured from OldLocation. X eases out and Y eases in and out, each over 0.2 s.
        /// </summary>
        private void AnimateAtTheSameRowOrColumn( Tile tile, Point animateToPoint ) {
            var deltaX = animateToPoint.X - tile.OldLocation.X;
            var deltaY = animateToPoint.Y - tile.OldLocation.Y;
            var tileTransform = new TranslateTransform();
            tile.RenderTransform = tileTransform;
            var storyboard = new Storyboard();
            var xTranslateAnimation = new DoubleAnimation();
            xTranslateAnimation.To = deltaX;
            xTranslateAnimation.Duration = reorderAnimationDuration;
            var yTranslateAnimation = new DoubleAnimation();
            yTranslateAnimation.To = deltaY;
            yTranslateAnimation.Duration = reorderAnimationDuration;
            storyboard.Children.Add( xTranslateAnimation );
            storyboard.Children.Add( yTranslateAnimation );
            Storyboard.SetTarget( xTranslateAnimation, tileTransform );
            Storyboard.SetTarget( yTranslateAnimation, tileTransform );
            Storyboard.SetTargetProperty( xTranslateAnimation, new PropertyPath( "X" ) );
            Storyboard.SetTargetProperty( yTranslateAnimation, new PropertyPath( "Y" ) );
            yTranslateAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseInOut };
            xTranslateAnimation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };
            tile.RenderTransform.BeginAnimation( TranslateTransform.XProperty, xTranslateAnimation );
            tile.RenderTransform.BeginAnimation( TranslateTransform.YProperty, yTranslateAnimation );
        }

        /// <summary>
        /// True after the drag pointer leaves the panel, until it enters again.
        /// </summary>
        internal bool DragLeft { get; set; }

        private void OnDragLeave( object sender, DragEventArgs args ) {
            DragLeft = true;
        }

        private void OnDragEnter( object sender, DragEventArgs args ) {
            DragLeft = false;
        }
        #endregion DRAG AND DROP REORDERING
    }
}
