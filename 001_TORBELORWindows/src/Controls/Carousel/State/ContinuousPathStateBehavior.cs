/*
 * Implements wrap-around carousel scrolling: the offset is the index of the item in the first slot
 * and wraps modulo the item count, so the sequence repeats instead of stopping at an end. An
 * offset of -1 marks the unloaded state. GetInitialState produces it, and GetPathStateForData then
 * yields only empty slots. That state stays until GetStateChangeForLoaded, or a Reset with
 * AutoLoadItems set and enough items to fill the viewport, moves to offset 0. Target offsets pass
 * through GetValidState, and each result is a ViewStateChangeData pairing the old and new state
 * with either an animation or a Reset/Recreate UI update.
 */
namespace TORBELOR.Windows.Controls.Carousel.State
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;

    using TORBELOR.Windows.Controls.Carousel.Animations;

    /// <summary>
    /// Draft version of state behavior to handle infinte scrolling
    /// </summary>
    internal class ContinuousPathStateBehavior : PathStateBehavior
    {
        public override ViewStateChangeData GetStateChangeForItemsPerPageChange(CarouselStateData currentState, int newItemsPerPage)
        {
            // While unloaded (offset -1), only the settings are refreshed, so the state stays at
            // -1; otherwise the offset is revalidated for the new viewport and the view is reset.
            if (currentState.Offset != -1)
            {
                return this.GetStateChangeForItemsPerPageChangeCore(currentState, newItemsPerPage);
            }
            else
            {
                CarouselSettingsData settings = new CarouselSettingsData(currentState.ItemCount, newItemsPerPage);
                return this.GetStateChangeForUpdatedSettings(currentState, settings);
            }
        }

        public override IEnumerable<CarouselItemPlaceholder> GetPathStateForData(CarouselStateData data)
        {
            if (data.Offset == -1)
            {
                // In the unloaded state, every slot of the viewport is an empty placeholder.
                return PathStateData.GenerateEmpyPathData(data.ViewPort);
            }
            else
            {
                // Slots are filled from the offset onward with wrapped item indices; see
                // ComputeRealItems.
                PathStateData state = new PathStateData(data.ViewPort);
                ContinuousPathStateBehavior.ComputeRealItems(state, data);
                return state.GetAllSlots();
            }
        }

        public override int GetMaxOffset(int totalItems, int viewPort)
        {
            // Any item can sit in the first slot, so the largest offset is the last item's index,
            // e.g. 5 items give 4.
            if (totalItems <= 0)
            {
                return 0;
            }

            return totalItems - 1;
        }

        public override int GetMinOffset()
        {
            // -1 is the unloaded marker, not a scroll position.
            return -1;
        }

        public override int GetExtent(int totalItems, int viewPort)
        {
            if (totalItems <= 0)
            {
                return 0;
            }

            // Extent counts every item plus the viewPort - 1 slots that wrap past the last one,
            // e.g. 5 items in a 3-slot viewport give 7.
            return totalItems + viewPort - 1;
        }

        public override CarouselStateData GetValidState(int totalItems, int viewPort, int offset)
        {
            int extent = this.GetExtent(totalItems, viewPort);
            int maxOffset = this.GetMaxOffset(totalItems, viewPort);
            int minOffset = this.GetMinOffset();

            int validOffset = 0;

            // Negative offsets snap to the last item, e.g. -2 with 5 items gives 4. Larger offsets
            // wrap modulo the item count, e.g. 7 with 5 items gives 2. With a single item
            // maxOffset is 0, so the offset stays 0.
            if (offset < 0)
            {
                validOffset = maxOffset;
            }
            else if (maxOffset > 0)
            {
                validOffset = offset % (maxOffset + 1);
            }

            // No items or no slots override every case above with the unloaded marker -1.
            if (totalItems <= 0 || viewPort <= 0)
            {
                validOffset = minOffset;
            }

            return new CarouselStateData(totalItems, viewPort, validOffset, extent);
        }

        public override CarouselStateData GetInitialState(int totalItems, int viewPort)
        {
            // GetValidState is called only for its extent; the offset is then forced to -1.
            CarouselStateData tempState = this.GetValidState(totalItems, viewPort, 0);
            return new CarouselStateData(totalItems, viewPort, -1, tempState.Extent);
        }

        public override ViewStateChangeData GetStateChangeForOffsetChange(CarouselStateData currentState, int offsetChange)
        {
            // From the unloaded state the delta is counted from 0.
            int nextOffset = ContinuousPathStateBehavior.GetNextDesiredOffset(currentState.Offset, offsetChange);

            int maxOffset = this.GetMaxOffset(currentState.ItemCount, currentState.ViewPort);

            // A negative result wraps backward from the end: with 5 items (maxOffset 4), offset 0
            // and change -2 give -2, then 4 - 2 + 1 = 3. If a result is still negative after this
            // (beyond one full turn), GetValidState maps it to maxOffset.
            if (nextOffset < 0)
            {
                nextOffset = maxOffset - Math.Abs(nextOffset) + 1;
            }

            CarouselStateData nextState = this.GetValidState(currentState.ItemCount, currentState.ViewPort, nextOffset);

            PathAnimation animation;

            // Only a positive change animates forward; zero and negative changes use the backward
            // animation.
            if (offsetChange > 0)
            {
                animation = new ForwardItemMovementAnimation(currentState, nextState, this);
            }
            else
            {
                animation = new BackwardItemMovementAnimation(currentState, nextState, this);
            }

            return new ViewStateChangeData(currentState, nextState, animation);
        }

        public override ViewStateChangeData GetStateChangeForItemsSourceChange(CarouselStateData stateBeforeChange, SourceCollectionChangeInfo changeInfo)
        {
            // A Reset always takes the core path. Other changes while unloaded only refresh the
            // item count and keep offset -1.
            if (stateBeforeChange.Offset != -1 || changeInfo.ChangeAction == NotifyCollectionChangedAction.Reset)
            {
                return this.GetStateChangeForItemsSourceChangeCore(stateBeforeChange, changeInfo);
            }
            else
            {
                CarouselSettingsData settings = new CarouselSettingsData(changeInfo.TotalItemCount, stateBeforeChange.ViewPort);
                return this.GetStateChangeForUpdatedSettings(stateBeforeChange, settings);
            }
        }

        public override ViewStateChangeData GetStateChangeForLoaded(CarouselStateData currentState)
        {
            PathAnimation animation = null;
            int itemCount = currentState.ItemCount;
            int viewPort = currentState.ViewPort;
            CarouselStateData nextState = currentState;

            // Auto-load happens only from the unloaded state and when the items can fill the
            // viewport; otherwise the state is returned unchanged, with no animation.
            if (this.AutoLoadItems && itemCount >= viewPort && currentState.Offset == -1)
            {
                nextState = this.GetValidState(itemCount, viewPort, 0);

                animation = new ItemMovementAnimation(currentState, nextState, this);
            }

            return new ViewStateChangeData(currentState, nextState, animation);
        }

        public override int GetOffsetToItem(CarouselStateData data, int itemIndex, int visibleTopFractionIndex)
        {
            // The target item is considered at its own index and one full cycle before and after
            // it, because wrapping lets it be reached in either direction. Each candidate becomes
            // a distance from the item at the top of the visible area. The smallest magnitude
            // wins, with ties going to real, then backward, then forward. Example: 5 items, offset
            // 4, visibleTopFractionIndex 0 and itemIndex 0 give -4, -9 and 1, so 1 is returned.
            int realofffset = itemIndex;
            int forwardoffset = itemIndex + data.ItemCount;
            int backwardOffset = itemIndex - data.ItemCount;
            int topItemOffset = data.Offset + visibleTopFractionIndex;

            int realIndexOffset = realofffset - topItemOffset;
            int forwardoffsetIndexOffset = forwardoffset - topItemOffset;
            int backwardOffsetIndexOffset = backwardOffset - topItemOffset;

            int[] offsets = new int[] { realIndexOffset, backwardOffsetIndexOffset, forwardoffsetIndexOffset };

            return offsets.Where(o => Math.Abs(o) == offsets.Min(i => Math.Abs(i))).FirstOrDefault();
        }

        private static int GetRealItemIndex(int index, int totalItems)
        {
            // With no items the index is returned unwrapped, which avoids a modulo by zero.
            if (totalItems > 0)
            {
                return index % totalItems;
            }

            return index;
        }

        private static void ComputeRealItems(PathStateData stateData, CarouselStateData data)
        {
            // There is nothing to fill when the viewport has no free slots.
            if (stateData.FreeSlots <= 0)
            {
                return;
            }

            int offset = data.Offset;
            int numberOfSlots = stateData.FreeSlots;

            List<CarouselItemPlaceholder> placeholders = new List<CarouselItemPlaceholder>();

            // Consecutive indices from the offset wrap around the item count: offset 3, 5 items
            // and 4 slots give 3, 4, 0, 1. When there are more slots than items, the same index
            // appears more than once.
            for (int i = offset; i < offset + numberOfSlots; i++)
            {
                placeholders.Add(new CarouselItemPlaceholder() { ItemIndex = ContinuousPathStateBehavior.GetRealItemIndex(i, data.ItemCount) });
            }

            stateData.AddFrontBufferItems(placeholders);
        }

        private ViewStateChangeData GetStateChangeForItemsPerPageChangeCore(CarouselStateData currentState, int newItemsPerPage)
        {
            // The current offset is revalidated for the new viewport, and the view is reset
            // without animation.
            ViewStateChangeData toReturn = new ViewStateChangeData(currentState, this.GetValidState(currentState.ItemCount, newItemsPerPage, currentState.Offset), null);
            toReturn.UIUpdateMethod = UIUpdateAction.Reset;

            return toReturn;
        }

        private ViewStateChangeData GetStateChangeForItemsSourceChangeCore(CarouselStateData currentState, SourceCollectionChangeInfo changeInfo)
        {
            int itemCount = changeInfo.TotalItemCount;
            int viewPort = currentState.ViewPort;
            int currentOffset = currentState.Offset;

            // The default target is the unloaded state for the new item count; a Reset uses it
            // when auto-load does not apply.
            CarouselStateData updatedState = this.GetInitialState(itemCount, viewPort);

            // A Reset starts over from the unloaded state rather than the previous one, and
            // auto-loads to offset 0 when allowed; the UI is recreated.
            if (changeInfo.ChangeAction == NotifyCollectionChangedAction.Reset)
            {
                PathAnimation animation = null;

                if (this.AutoLoadItems && itemCount >= viewPort)
                {
                    updatedState = this.GetValidState(itemCount, viewPort, 0);

                    animation = new ItemMovementAnimation(this.GetInitialState(itemCount, viewPort), updatedState, this);
                }

                ViewStateChangeData recreateChange = new ViewStateChangeData(this.GetInitialState(itemCount, viewPort), updatedState, animation);
                recreateChange.UIUpdateMethod = UIUpdateAction.Recreate;
                return recreateChange;
            }
            else
            {
                // Other changes keep the current position wrapped into the new item count, e.g.
                // offset 6 with the count dropping to 4 gives 2; the UI is recreated without
                // animation.
                CarouselStateData nextState = this.GetValidState(itemCount, viewPort, currentOffset);

                ViewStateChangeData changeData = new ViewStateChangeData(currentState, nextState, null);
                changeData.UIUpdateMethod = UIUpdateAction.Recreate;

                return changeData;
            }
        }
    }
}
