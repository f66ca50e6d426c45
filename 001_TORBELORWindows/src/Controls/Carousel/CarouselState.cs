/*
 * Holds the carousel's current CarouselStateData and a queue of ViewStateChangeData records
 * produced by PathStateBehavior. Update asks the behaviour for a change matching the current item
 * count and the panel's ItemsPerPage. RegisterViewStateChange queues that change, adopts its
 * NewState at once and raises StateChanged. UpdateStateAndGetChanges drains the queue, while
 * GetUpdateData only peeks at it. Separately, the Active* values remember the extent, viewport and
 * offset last reported, and UpdateScrollDataAndGetChanges returns which of them differ before
 * syncing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORBELOR.Windows.Controls.Carousel.Animations;
using TORBELOR.Windows.Controls.Carousel.State;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class CarouselState
    {
        /// <summary>
        /// Changes are kept in registration order until UpdateStateAndGetChanges takes the whole
        /// batch.
        /// </summary>
        private readonly List<ViewStateChangeData> pendingViewStateChanges;

        private readonly RadCarouselPanel panel;

        private CarouselStateData stateData;

        public event EventHandler<EventArgs> StateChanged;

        public double ActiveExtentHeight { get; private set; }

        public double ActiveViewportHeight { get; private set; }

        public double ActiveViewportOffset { get; private set; }

        public double ExtentHeight
        {
            get { return this.stateData.Extent; }
        }

        public double ViewportHeight
        {
            get { return this.stateData.ViewPort; }
        }

        public double ViewportOffset
        {
            get { return this.stateData.Offset; }
        }

        public int ItemCount
        {
            get { return this.stateData.ItemCount; }
        }

        public bool HasPendingChanges
        {
            get
            {
                return this.pendingViewStateChanges.Count > 0;
            }
        }

        public PathStateBehavior StateBehavior { get; private set; }

        public ISourceCollectionInfoProvider SourceCollectionInfo { get; private set; }

        public CarouselState(RadCarouselPanel panel, ISourceCollectionInfoProvider sourceCollectionInfo, PathStateBehavior stateBehavior)
        {
            this.panel = panel;
            this.SourceCollectionInfo = sourceCollectionInfo;
            this.StateBehavior = stateBehavior;

            this.pendingViewStateChanges = new List<ViewStateChangeData>();

            // The initial state comes from the behaviour, using the item count and page size at
            // construction time.
            this.stateData = this.StateBehavior.GetInitialState(this.SourceCollectionInfo.ItemCount, this.panel.ItemsPerPage);
        }

        public void Update()
        {
            var currentState = this.GetCurrentStateData();

            var updateData = this.StateBehavior.GetStateChangeForUpdatedSettings(currentState, new CarouselSettingsData(this.SourceCollectionInfo.ItemCount, this.panel.ItemsPerPage));

            // A null result from the behaviour means nothing changed; RegisterViewStateChange then
            // queues nothing and raises no event.
            this.RegisterViewStateChange(updateData);
        }

        public ScrollDataChanges UpdateScrollDataAndGetChanges()
        {
            // The flags are computed before the Active* values are synced, so a second call with
            // no state change in between returns None.
            ScrollDataChanges result = this.GetScrollDataChanges();

            this.ActiveExtentHeight = this.ExtentHeight;
            this.ActiveViewportHeight = this.ViewportHeight;
            this.ActiveViewportOffset = this.ViewportOffset;

            return result;
        }

        public void RegisterViewStateChange(ViewStateChangeData changeData)
        {
            if (changeData == null)
            {
                return;
            }

            this.pendingViewStateChanges.Add(changeData);

            // The state is adopted immediately, so the getters report it even while its change is
            // still pending.
            this.stateData = changeData.NewState;

            this.OnViewStateChanged();
        }

        public ViewStateChangeData GetUpdateData()
        {
            // Oldest pending change, left in the queue; null when the queue is empty.
            return this.pendingViewStateChanges.FirstOrDefault();
        }

        public IEnumerable<ViewStateChangeData> UpdateStateAndGetChanges()
        {
            // Copies the queue and then clears it, so the caller owns this batch and later
            // registrations start a new one.
            List<ViewStateChangeData> toReturn = this.pendingViewStateChanges.ToList();

            this.pendingViewStateChanges.Clear();

            return toReturn;
        }

        public int GetOffsetToItem(int itemIndex, int topFractionIndex)
        {
            return this.StateBehavior.GetOffsetToItem(this.GetCurrentStateData(), itemIndex, topFractionIndex);
        }

        public CarouselStateData GetCurrentStateData()
        {
            return this.stateData;
        }

        public CarouselStateData GetState(int totalItems, int viewPort, int offset)
        {
            // Only asks the behaviour for a valid state; the stored state is not touched.
            return this.StateBehavior.GetValidState(totalItems, viewPort, offset);
        }

        private ScrollDataChanges GetScrollDataChanges()
        {
            ScrollDataChanges result = ScrollDataChanges.None;

            // The Active* values start at 0, so the first call flags any nonzero extent, viewport
            // or offset.
            if (this.ActiveExtentHeight != this.ExtentHeight)
            {
                result |= ScrollDataChanges.Extent;
            }

            if (this.ActiveViewportHeight != this.ViewportHeight)
            {
                result |= ScrollDataChanges.Viewport;
            }

            if (this.ActiveViewportOffset != this.ViewportOffset)
            {
                result |= ScrollDataChanges.Offset;
            }

            return result;
        }

        private void OnViewStateChanged()
        {
            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }
    }
}
