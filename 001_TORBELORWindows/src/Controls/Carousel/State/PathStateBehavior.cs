/*
 * Defines the shared contract for carousel state behaviors that place items in slots along a path.
 * Subclasses decide offset limits, extent, and how a CarouselStateData maps to a sequence of
 * placeholders through GetPathStateForData. The helpers here derive visible ranges, item counts
 * and leaving items by regenerating and scanning that sequence on each call. Offset -1 is handled
 * as an unloaded state by GetOffsetToItem, GetStateChangeForUpdatedSettings and
 * GetNextDesiredOffset.
 */
namespace TORBELOR.Windows.Controls.Carousel.State
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TORBELOR.Windows.Controls.Carousel.Animations;

    /// <summary>
    /// Base state behavior for items arranged along a path
    /// </summary>
    internal abstract class PathStateBehavior
    {
        /// <summary>
        /// This ItemIndex value marks a slot with no item; the query helpers skip such slots.
        /// </summary>
        private const int EmptyPlaceholderIndex = -1;

        /// <summary>
        /// Subclasses read this to decide whether a newly loaded or reset carousel moves straight
        /// to offset 0.
        /// </summary>
        private bool autoLoadItems;

        public bool AutoLoadItems
        {
            get
            {
                return this.autoLoadItems;
            }

            set
            {
                this.autoLoadItems = value;
            }
        }

        public virtual int GetFirstVisibleItemIndex(CarouselStateData data)
        {
            // Returns the item index of the first non-empty slot, or -1 when every slot is empty.
            CarouselItemPlaceholder placeholder = this.GetPathStateForData(data).Where(item => item.ItemIndex != PathStateBehavior.EmptyPlaceholderIndex).FirstOrDefault();

            if (placeholder != null)
            {
                return placeholder.ItemIndex;
            }

            return -1;
        }

        public virtual int GetVisibleItemCount(CarouselStateData data)
        {
            return this.GetPathStateForData(data).Where(item => item.ItemIndex != PathStateBehavior.EmptyPlaceholderIndex).Count();
        }

        public virtual int GetLastVisibleItemIndex(CarouselStateData data)
        {
            // Same as the first-visible lookup, but scans from the end; -1 when no slot holds an
            // item.
            CarouselItemPlaceholder placeholder = this.GetPathStateForData(data).Where(item => item.ItemIndex != PathStateBehavior.EmptyPlaceholderIndex).LastOrDefault();

            if (placeholder != null)
            {
                return placeholder.ItemIndex;
            }

            return -1;
        }

        public IEnumerable<CarouselItemPlaceholder> GetItemsNotIn(CarouselStateData source, CarouselStateData target)
        {
            List<CarouselItemPlaceholder> items = new List<CarouselItemPlaceholder>();
            IEnumerable<CarouselItemPlaceholder> sourcePlaceHolders = this.GetPathStateForData(source);
            IEnumerable<CarouselItemPlaceholder> targetPlaceHolders = this.GetPathStateForData(target);

            // Collects the filled source slots that the target slot sequence does not contain,
            // i.e. items leaving the view. The match uses Contains and whatever equality
            // CarouselItemPlaceholder has.
            foreach (CarouselItemPlaceholder placeholder in sourcePlaceHolders)
            {
                if (!targetPlaceHolders.Contains(placeholder) && placeholder.ItemIndex != PathStateBehavior.EmptyPlaceholderIndex)
                {
                    items.Add(placeholder);
                }
            }

            return items;
        }

        public int GetNumberOfRemainingItems(CarouselStateData data)
        {
            CarouselItemPlaceholder lastItem = this.GetPathStateForData(data).LastOrDefault();

            // At offset 0 every item is counted as remaining. Otherwise the result is the number
            // of items after the last slot's item, e.g. 10 items with last index 6 give 3. An
            // empty last slot, or no slots at all, gives 0.
            if (data.Offset == 0)
            {
                return data.ItemCount;
            }
            else
            {
                if (lastItem != null && lastItem.ItemIndex != PathStateBehavior.EmptyPlaceholderIndex)
                {
                    return data.ItemCount - lastItem.ItemIndex - 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int GetNumberOfPassedItems(CarouselStateData data)
        {
            CarouselItemPlaceholder firstItem = this.GetPathStateForData(data).FirstOrDefault();

            // The first slot is used without skipping empty ones, so an empty or index-0 first
            // slot yields 0. Otherwise the first item index equals the number of items before it.
            if (firstItem != null && firstItem.ItemIndex > 0)
            {
                return firstItem.ItemIndex;
            }
            else
            {
                return 0;
            }
        }

        public virtual int GetOffsetToItem(CarouselStateData data, int itemIndex, int visibleTopFractionIndex)
        {
            // The unloaded offset -1 is treated as 0.
            if (data.Offset == -1)
            {
                return PathStateBehavior.GetOffsetToItemCore(itemIndex, data.ViewPort, 0, visibleTopFractionIndex);
            }
            else
            {
                return PathStateBehavior.GetOffsetToItemCore(itemIndex, data.ViewPort, data.Offset, visibleTopFractionIndex);
            }
        }

        public ViewStateChangeData GetStateChangeForUpdatedSettings(CarouselStateData currentState, CarouselSettingsData updatedSettings)
        {
            // Revalidates the current offset against the new item count and viewport. An unloaded
            // state stays at -1 but takes the new extent. There is no animation; the UI is
            // recreated.
            CarouselStateData validState = this.GetValidState(updatedSettings.ItemCount, updatedSettings.ViewPort, currentState.Offset);

            if (currentState.Offset == -1)
            {
                validState = new CarouselStateData(validState.ItemCount, validState.ViewPort, -1, validState.Extent);
            }

            ViewStateChangeData changeData = new ViewStateChangeData(currentState, validState, null);
            changeData.UIUpdateMethod = UIUpdateAction.Recreate;
            return changeData;
        }

        public abstract IEnumerable<CarouselItemPlaceholder> GetPathStateForData(CarouselStateData data);

        public abstract CarouselStateData GetValidState(int totalItems, int viewPort, int offset);

        public abstract CarouselStateData GetInitialState(int totalItems, int viewPort);

        public abstract int GetMaxOffset(int totalItems, int viewPort);

        public abstract int GetMinOffset();

        public abstract int GetExtent(int totalItems, int viewPort);

        public abstract ViewStateChangeData GetStateChangeForItemsPerPageChange(CarouselStateData currentState, int newItemsPerPage);

        public abstract ViewStateChangeData GetStateChangeForOffsetChange(CarouselStateData currentState, int newOffset);

        public abstract ViewStateChangeData GetStateChangeForItemsSourceChange(CarouselStateData currentState, SourceCollectionChangeInfo changeInfo);

        public abstract ViewStateChangeData GetStateChangeForLoaded(CarouselStateData currentState);

        protected static int GetNextDesiredOffset(int currentOffset, int newOffsetDelta)
        {
            // From the unloaded offset -1 the delta is measured from 0, e.g. -1 with delta 1 gives
            // 1.
            if (currentOffset == -1)
            {
                return newOffsetDelta;
            }
            else
            {
                return currentOffset + newOffsetDelta;
            }
        }

        private static int GetOffsetToItemCore(int itemIndex, int viewPort, int offset, int visibleTopFractionIndex)
        {
            // Example: itemIndex 2, viewPort 3, offset 1 and visibleTopFractionIndex 0 give (2 +
            // 3) - (1 + 0) = 4.
            return (itemIndex + viewPort) - (offset + visibleTopFractionIndex);
        }
    }
}
