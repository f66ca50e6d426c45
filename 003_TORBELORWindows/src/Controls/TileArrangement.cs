using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines the arrangement (positions) of <see cref="Tile">Tiles</see> inside the <see cref="RadTileList"/>.
    /// </summary>
    internal class TileArrangement
    {
        #region Private Fields


        private readonly Dictionary<Point, Tile> takenSlots = new Dictionary<Point, Tile>();
        private readonly Dictionary<Point, int?> emptyPlaceholders = new Dictionary<Point, int?>();
        private readonly Dictionary<object, Rect> groupRectangles = new Dictionary<object, Rect>();
        private ObservableCollection<TileGroup> tileGroups;

        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="TileArrangement"/> class.
        /// </summary>
        /// <param name="availableSize">The size which is available.</param>
        /// <param name="tiles">The tiles to place.</param>
        /// <param name="tilePlaceHolderSize">The size of a placeholder.</param>
        /// <param name="groups">The tilegroups to which the tiles belong to.</param>
        public TileArrangement(Size availableSize, IEnumerable<Tile> tiles, double tilePlaceHolderSize, ObservableCollection<TileGroup> groups)
        {
            this.tileGroups = groups;
            DistributeTiles(availableSize, tiles, tilePlaceHolderSize, false);
        }

        /// <summary>
        /// Re-distribute tiles.
        /// </summary>
        /// <param name="availableSize">The size which is available.</param>
        /// <param name="tiles">The tiles to place.</param>
        /// <param name="tilePlaceHolderSize">The size of a placeholder.</param>
        /// <param name="groups">The tilegroups to which the tiles belong to.</param>
        internal void Refresh(Size availableSize, IEnumerable<Tile> tiles, double tilePlaceHolderSize, ObservableCollection<TileGroup> groups)
        {
            this.tileGroups = groups;
            DistributeTiles(availableSize, tiles, tilePlaceHolderSize, false);
        }

        /// <summary>
        /// Gets or sets the index of the last column of the <see cref="RadTileList"/>.
        /// </summary>
        public int LastColumnIndex { get; set; }

        /// <summary>
        /// Gets the number of rows in this arrangement.
        /// </summary>
        public int RowCount { get; private set; }

        /// <summary>
        /// The method which calculates the position of the tiles and the groups (based on their header footprint)
        /// </summary>
        /// <param name="availableSize">The available Size.</param>
        /// <param name="tiles">The enumerable of tiles in the RadTileList.</param>
        /// <param name="tilePlaceHolderSize">Width of a tile.</param>
        /// <param name="isReordering">Flag if the tiles are being reordered.</param>
        internal void DistributeTiles(Size availableSize, IEnumerable<Tile> tiles, double tilePlaceHolderSize, bool isReordering)
        {
            this.takenSlots.Clear();
            this.emptyPlaceholders.Clear();
            this.RowCount = GetRowCount(availableSize, tilePlaceHolderSize, tiles.Count(), tiles);

            int row = 0;
            int column = 0;

            if (!isReordering)
            {
                // Next measure should be with new layout.
                this.groupRectangles.Clear();
            }

            foreach (TileGroup group in this.tileGroups)
            {
                int groupStartIndex = 0; //The first column in a group
                int groupEndIndex = 0; //The last column in a group
                Tile first = group.OrderedChildElements.FirstOrDefault();

                foreach (Tile tile in group.OrderedChildElements)
                {
                    this.SetNextRowAndColumn(ref row, ref column, tile, groupStartIndex);

                    // Set groupStartIndex right after the first tile has been placed.
                    if (tile == first)
                    {
                        groupStartIndex = column;
                    }

                    if (isReordering)
                    {
                        this.PrepareTileForAnimation(row, column, tile);
                    }
                    else
                    {
                        this.PlaceTile(row, column, tile);

                        if (tile.TileType == TileType.Single)
                        {
                            groupEndIndex = Math.Max(column, groupEndIndex);
                        }
                        else
                        {
                            groupEndIndex = Math.Max(column + 1, groupEndIndex);
                        }
                    }
                }

                if (group != null && !this.groupRectangles.ContainsKey(group) && groupStartIndex <= groupEndIndex)
                {
                    int width = 1 + groupEndIndex - groupStartIndex;
                    if (width > 1)
                    {
                        this.groupRectangles.Add(
                            group,
                            new Rect(groupStartIndex, 0, width, this.RowCount));
                    }
                    else
                    {
                        this.groupRectangles.Add(
                            group,
                            new Rect(groupStartIndex, 0, 2, this.RowCount));
                    }
                }
            }
        }

        /// <summary>
        /// Determines the next slot for the given tile.
        /// </summary>
        /// <param name="row">The zero-based current row indicator.</param>
        /// <param name="column">The zero-based current column indicator.</param>
        /// <param name="tile">The tile to position.</param>
        /// <param name="startColumn">The column from which to start.</param>
        private void SetNextRowAndColumn(ref int row, ref int column, Tile tile, int startColumn)
        {
            // Determine valid position
            while (this.SlotIsTaken(new Point(row, column)) || !this.PlacementIsValid(row, column, tile))
            {
                this.IncrementToNextSlot(ref row, ref column, startColumn);
            }
        }

        /// <summary>
        /// Determines the next available slot in the grid.
        /// </summary>
        /// <param name="row">The zero-based current row indicator.</param>
        /// <param name="column">The zero-based current column indicator.</param>
        /// <param name="startColumn">The column from which to start.</param>
        private void IncrementToNextSlot(ref int row, ref int column, int startColumn)
        {
            if ((column - startColumn) % 2 == 0)
            {
                // We have some space to the right
                column++;
            }
            else
            {
                // Hit the end of the right column, go left and down..
                if (row < this.RowCount - 1)
                {
                    column--;
                    row++;
                }
                else
                {
                    // .. if we're at the bottom, move up and back
                    row = 0;
                    column++;
                }
            }
        }

        /// <summary>
        /// Set a tile on a specific grid position.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="tile">The tile.</param>
        private void PlaceTile(int row, int column, Tile tile)
        {
            if (tile != null)
            {
                tile.Row = row;
                tile.Column = column;
                this.MarkTakenPlaceHolders(row, column, tile);
            }
        }

        /// <summary>
        /// Set a new position for a tile on a certain row and column.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="tile">The tile.</param>
        private void PrepareTileForAnimation(int row, int column, Tile tile)
        {
            if (tile != null)
            {
                tile.NewRow = row;
                tile.NewColumn = column;
                this.MarkTakenPlaceHolders(row, column, tile);
            }
        }

        /// <summary>
        /// Check if the tile may be placed at a certain position in the grid.
        /// </summary>
        /// <param name="row">The zero-based current row indicator.</param>
        /// <param name="column">The zero-based current column indicator.</param>
        /// <param name="tile">The tile to position.</param>
        /// <returns>True if the placement is valid.</returns>
        /// <remarks>
        /// False indicates 'try again' at the next slot.
        /// </remarks>
        private bool PlacementIsValid(int row, int column, Tile tile)
        {
            Point point = new Point(row, column);

            //If size of tile is double or quadruple and width is uneven then placement is invalid
            if (column % 2 != 0)
            {
                if (tile.TileType == TileType.Double || tile.TileType == TileType.Quadruple)
                {
                    if (!this.SlotIsEmpty(point))
                    {
                        this.emptyPlaceholders.Add(point, tile.DisplayIndex);
                        return false;
                    }
                }
            }

            if (row == this.RowCount - 1)
            {
                // Last row
                if (tile.TileType == TileType.Quadruple)
                {
                    if (!this.SlotIsEmpty(point))
                    {
                        this.emptyPlaceholders.Add(point, tile.DisplayIndex);
                        return false;
                    }
                }
            }

            if (row > 0 && TileStartsNewGroup(tile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the given Tile is the first tile of its group.
        /// </summary>
        /// <param name="tile">The tile.</param>
        /// <returns></returns>
        /// <remarks>
        /// This function makes the first tile of a group start on the top row, so every group begins in a new column.
        /// </remarks>
        private static bool TileStartsNewGroup(Tile tile)
        {
            //Only applies to tiles with a group
            TileGroup group = tile.Group as TileGroup;
            if (group != null)
            {
                //The tile starts a new group if it is the first in the group collection
                return tile == group.OrderedChildElements.First();
            }

            return false;
        }

        private void MarkTakenPlaceHolders(int row, int column, Tile tile)
        {
            Point point = new Point(row, column);

            // Store first column
            if (!this.SlotIsTaken(point))
            {
                this.takenSlots.Add(point, tile);
                this.LastColumnIndex = column + 1;
            }

            // Double size
            Point secondPoint = new Point(row, column + 1);

            if (tile.TileType == TileType.Double || tile.TileType == TileType.Quadruple)
            {
                // Store second column
                if (!this.SlotIsTaken(secondPoint))
                {
                    this.takenSlots.Add(secondPoint, tile);
                    this.LastColumnIndex = column + 1;
                }
            }

            // Quad
            Point thirdPoint = new Point(row + 1, column);
            Point fourthPoint = new Point(row + 1, column + 1);

            if (tile.TileType == TileType.Quadruple && !this.SlotIsTaken(thirdPoint) && !this.SlotIsTaken(fourthPoint))
            {
                // Mark bottom row automatically - No point marking it manually for us.
                this.takenSlots.Add(thirdPoint, tile);
                this.takenSlots.Add(fourthPoint, tile);
            }
        }

        /// <summary>
        /// Returns whether or not a slot is taken.
        /// </summary>
        /// <param name="point">The grid point.</param>
        /// <returns>true if the passed point is taken; otherwise, false.</returns>
        private bool SlotIsTaken(Point point)
        {
            return this.takenSlots.ContainsKey(point);
        }

        /// <summary>
        /// Returns whether or not a slot is empty.
        /// </summary>
        /// <param name="point">The grid point.</param>
        /// <returns>True if the point is empty, otherwise false.</returns>
        private bool SlotIsEmpty(Point point)
        {
            return this.emptyPlaceholders.ContainsKey(point);
        }

        /// <summary>
        /// Calculate the number of rows.
        /// </summary>
        /// <returns>The number of rows which fit into the passed availablesize.</returns>
        private static int GetRowCount(Size availableSize, double tilePlaceHolderSize, int tileCount, IEnumerable<Tile> tiles)
        {
            // If the tile list is scrolling vertically
            if (Double.IsPositiveInfinity(availableSize.Height))
            {
                return tileCount;
            }

            bool listHasQuadTiles = tiles.Any(t => t.TileType == TileType.Quadruple);
            var rows = (int)(availableSize.Height / tilePlaceHolderSize);
            if (listHasQuadTiles)
            {
                if (rows <= 2 || tileCount <= 1)
                {
                    return 2;
                }
            }

            return Math.Min(tileCount, rows);
        }

        /// <summary>
        /// Gets the index of a tile on a certain position.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>The index of the tile on the position.</returns>
        internal int? DisplayIndexFromPosition(int row, int column)
        {
            Point point = new Point(row, column);
            if (SlotIsTaken(point))
            {
                return this.takenSlots[point].DisplayIndex;
            }

            if (this.SlotIsEmpty(point))
            {
                return emptyPlaceholders[point];
            }

            return 0;
        }

        internal int GetTargetGroupIndex(Point coordinates, double groupSpacing, double placeHolderSize, double horizontalOffset)
        {
            double pos = 0;
            List<KeyValuePair<object, Rect>> keyValuePairs = this.groupRectangles.ToList();
            for (int i = 0; i < keyValuePairs.Count; i++)
            {
                pos += keyValuePairs[i].Value.Width * placeHolderSize + groupSpacing;
                if (coordinates.X + horizontalOffset < pos)
                {
                    return i;
                }
            }

            return 0;
        }

        internal Rect GetPlacementRectangle(object group)
        {
            if (this.groupRectangles.ContainsKey(group))
            {
                return this.groupRectangles[group];
            }

            return Rect.Empty;
        }
    }
}
