using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using TORBELOR.Windows.Controls.Carousel.Animations;
using TORBELOR.Windows.Controls.Carousel;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls.Carousel.State
{
  /// <summary>
  /// Represents a class containing the default logic for positioning the elements on the <see cref="RadCarouselPanel"/>.
  /// </summary>
  internal class DefaultPathStateBehavior : PathStateBehavior
  {
    /// <summary>
    /// Gets the path state for the specified state data.
    /// </summary>
    /// <param name="data">The state data.</param>
    /// <returns>The visual state</returns>
    public static IEnumerable<CarouselItemPlaceholder> GetPathState(CarouselStateData data)
    {
      PathStateData pathStateData = new PathStateData(data.ViewPort);

      if (data.Offset == -1)
      {
        return PathStateData.GenerateEmpyPathData(data.ViewPort);
      }

      ComputeFrontBuffers(pathStateData, data);

      ComputeRealItems(pathStateData, data);

      ComputeEndBuffers(pathStateData);

      return pathStateData.GetAllSlots();
    }

    /// <summary>
    /// Returns the number of items which can be positioned on the path.
    /// </summary>
    /// <returns>Always 0</returns>
    public static int GetNumberOfItemsOnPath()
    {
      return 0;
    }

    /// <summary>
    /// Calculates the visual state of the path for the specified data.
    /// </summary>
    /// <param name="data">The data to be evaluated.</param>
    /// <returns>
    /// A list of <see cref="CarouselItemPlaceholder"/> objects
    /// representing the state of the panel path.
    /// </returns>
    public override IEnumerable<CarouselItemPlaceholder> GetPathStateForData(CarouselStateData data)
    {
      return GetPathState(data);
    }

    /// <summary>
    /// Returns the maximum possible offset for the specified total item count and view-port size.
    /// </summary>
    /// <param name="totalItems">The item count.</param>
    /// <param name="viewPort">The view-port size.</param>
    /// <returns>
    /// The maximum allowed offset.
    /// </returns>
    public override int GetMaxOffset(int totalItems, int viewPort)
    {
      if (totalItems <= 0)
      {
        return 0;
      }

      return totalItems + viewPort - 1;
    }

    /// <summary>
    /// Returns the minimum possible offset.
    /// </summary>
    /// <returns>
    /// The minimum allowed offset.
    /// </returns>
    public override int GetMinOffset()
    {
      return 0;
    }

    /// <summary>
    /// Returns the maximum number of slots on the path.
    /// </summary>
    /// <param name="totalItems">The number of slots.</param>
    /// <param name="viewPort">The total number of items that could be visible at once.</param>
    /// <returns>
    /// The maximum number of slots on the path.
    /// </returns>
    public override int GetExtent(int totalItems, int viewPort)
    {
      if (totalItems <= 0)
      {
        return 0;
      }

      return totalItems + viewPort + viewPort;
    }

    /// <summary>
    /// Returns the correct state for the specified item count, view-port size and offset.
    /// </summary>
    /// <param name="totalItems">The total items count.</param>
    /// <param name="viewPort">The view-port size.</param>
    /// <param name="offset">The current offset.</param>
    /// <returns></returns>
    public override CarouselStateData GetValidState(int totalItems, int viewPort, int offset)
    {
      int extent = GetExtent(totalItems, viewPort);
      int minOffset = GetMinOffset();
      int maxOffset = GetMaxOffset(totalItems, viewPort);
      int correctOffset = MathUtilities.Clamp(offset, minOffset, maxOffset);

      CarouselStateData correctState = new CarouselStateData(totalItems, viewPort, correctOffset, extent);

      return correctState;
    }

    /// <summary>
    /// Gets the initial state for the specified item count and view-port size.
    /// </summary>
    /// <param name="totalItems">The total items count.</param>
    /// <param name="viewPort">The view-port size.</param>
    /// <returns></returns>
    public override CarouselStateData GetInitialState(int totalItems, int viewPort)
    {
      CarouselStateData validState = GetValidState(totalItems, viewPort, 0);

      return new CarouselStateData(validState.ItemCount, validState.ViewPort, -1, validState.Extent);
    }

    /// <summary>
    /// Gets the items change state for the specified current state and new view-port size.
    /// </summary>
    /// <param name="currentState">Sets the current state.</param>
    /// <param name="newItemsPerPage">The new items per page.</param>
    /// <returns></returns>
    public override ViewStateChangeData GetStateChangeForItemsPerPageChange(
      CarouselStateData currentState, 
      int newItemsPerPage)
    {
      if (currentState.Offset == -1)
      {
        CarouselSettingsData newSettings = new CarouselSettingsData(currentState.ItemCount, newItemsPerPage);
        return GetStateChangeForUpdatedSettings(currentState, newSettings);  
      }

      return GetStateChangeForItemsPerPageChangeCore(currentState, newItemsPerPage);
    }

    /// <summary>
    /// Gets the state change data for the specified state and offset change.
    /// </summary>
    /// <param name="currentState">The current state before the offset change.</param>
    /// <param name="newOffsetDelta">The new offset delta. Could be positive or negative.</param>
    /// <returns></returns>
    public override ViewStateChangeData GetStateChangeForOffsetChange(CarouselStateData currentState, int newOffsetDelta)
    {
      int currentOffset = currentState.Offset;
      int desiredOffset = PathStateBehavior.GetNextDesiredOffset(currentOffset, newOffsetDelta);
      int maxConstraintOffset;
      int minConstraintOffset;

      CarouselStateData newState;
      PathAnimation animation;

      if (desiredOffset > currentOffset)
      {
        maxConstraintOffset = GetMaxConstaintOffset(currentState.ItemCount, currentState.ViewPort, desiredOffset);
        newState = GetValidState(currentState.ItemCount, currentState.ViewPort, maxConstraintOffset);
        animation = new ForwardItemMovementAnimation(currentState, newState, this);
      }
      else
      {
        minConstraintOffset = GetMinConstaintOffset(desiredOffset);
        newState = GetValidState(currentState.ItemCount, currentState.ViewPort, minConstraintOffset);
        animation = new BackwardItemMovementAnimation(currentState, newState, this);
      }

      return new ViewStateChangeData(currentState, newState, animation);
    }

    /// <summary>
    /// Gets the item change state for the specified item state.
    /// </summary>
    /// <param name="stateBeforeChange">The item state.</param>
    /// <param name="changeInfo">The change info.</param>
    /// <returns></returns>
    public override ViewStateChangeData GetStateChangeForItemsSourceChange(CarouselStateData stateBeforeChange, SourceCollectionChangeInfo changeInfo)
    {
      if (stateBeforeChange.Offset != -1 || changeInfo.ChangeAction == NotifyCollectionChangedAction.Reset)
      {
        return GetStateChangeForItemsSourceChangeCore(stateBeforeChange, changeInfo);
      }

      CarouselSettingsData newSettings = new CarouselSettingsData(changeInfo.TotalItemCount, stateBeforeChange.ViewPort);

      return GetStateChangeForUpdatedSettings(stateBeforeChange, newSettings);
    }

    /// <summary>
    /// Gets the state change when the control is loaded.
    /// </summary>
    /// <param name="currentState">The current state.</param>
    /// <returns>The data determining the state change that must be applied when the control is loaded.</returns>
    public override ViewStateChangeData GetStateChangeForLoaded(CarouselStateData currentState)
    {
      PathAnimation resultAnimation = null;
      int totalItems = currentState.ItemCount;
      int viewPort = currentState.ViewPort;
      CarouselStateData newState = currentState;
      if (this.AutoLoadItems && totalItems >= viewPort && currentState.Offset == -1)
      {
        int halfCell = viewPort / 2;
        int correctOffset = viewPort - halfCell + Math.Min(totalItems, viewPort) / 2;
        newState = GetValidState(totalItems, viewPort, correctOffset);

        resultAnimation = new ItemMovementAnimation(currentState, newState, this);
      }
      return new ViewStateChangeData(
          GetInitialState(totalItems, viewPort), // As it is done initially when the control is not created.
          newState,
          resultAnimation);
    }

    private static int GetMaxConstaintOffset(int totalItems, int viewPort, int offset)
    {
      int maxOffset = totalItems > 0 ? totalItems + viewPort - 1 : 0;
      return MathUtilities.Clamp(offset, 0, maxOffset); 
    }

    private static int GetMinConstaintOffset(int offset)
    {
      return MathUtilities.Clamp(offset, 1, offset);
    }

    private static void ComputeFrontBuffers(PathStateData stateData, CarouselStateData data)
    {
      int frontBufferCount = data.ViewPort - data.Offset;

      if (frontBufferCount <= 0)
      {
        return;
      }

      IEnumerable<CarouselItemPlaceholder> frontBuffer =
        Enumerable.Range(0, frontBufferCount).Select(i => new CarouselItemPlaceholder { ItemIndex = -1 });

      stateData.AddFrontBufferItems(frontBuffer);
    }

    private static void ComputeEndBuffers(PathStateData stateData)
    {
      IEnumerable<CarouselItemPlaceholder> endBuffer =
        Enumerable.Range(0, stateData.FreeSlots).Select(i => new CarouselItemPlaceholder { ItemIndex = -1 });

      stateData.AddEndBufferItems(endBuffer);
    }

    private static ViewStateChangeData GetUpdatedStateForReplaceOrMove(CarouselStateData stateBeforeChange)
    {
      return new ViewStateChangeData(stateBeforeChange, stateBeforeChange, null) { UIUpdateMethod = UIUpdateAction.Recreate };
    }

    private static void ComputeRealItems(PathStateData stateData, CarouselStateData data)
    {
      // No slots free on the path.
      if (stateData.FreeSlots <= 0 || data.Offset >= (data.ItemCount + data.ViewPort))
      {
        return;
      }

      int startIndexForItemsInStateData;

      int itemsCount;

      if (data.Offset > data.ViewPort)
      {
        startIndexForItemsInStateData = data.Offset - data.ViewPort;
        int endSlotsCount = data.ItemCount - startIndexForItemsInStateData;
        if (endSlotsCount < 0)
        {
          endSlotsCount = 0;
        }

        itemsCount = endSlotsCount <= stateData.FreeSlots ? endSlotsCount : stateData.FreeSlots;
      }
      else
      {
        startIndexForItemsInStateData = 0;
        int numberOfFrontBufferItems = data.ViewPort - data.Offset;
        int indexesWithExistingItems = data.ViewPort - numberOfFrontBufferItems;

        itemsCount = indexesWithExistingItems <= data.ItemCount ? indexesWithExistingItems : data.ItemCount;
      }

      IEnumerable<CarouselItemPlaceholder> items =
        Enumerable.Range(startIndexForItemsInStateData, itemsCount)
        .Select(i => new CarouselItemPlaceholder { ItemIndex = i });

      stateData.AddRealItems(items);
    }

    private ViewStateChangeData GetStateChangeForItemsPerPageChangeCore(CarouselStateData currentState, int newItemsPerPage)
    {
      IEnumerable<CarouselItemPlaceholder> currentPath = GetPathState(currentState);
      int currentViewPort = currentState.ViewPort;

      int slotsMissing = 0;
      if (currentPath.Count() < currentViewPort)
      {
        slotsMissing = currentViewPort - currentPath.Count();
      }

      CarouselStateData newState;
      PathAnimation animation;

      // When we want to add items to the path, we need to offset the current state with the number of items we are adding.
      if (newItemsPerPage > currentViewPort)
      {
        newState = GetNewStateForIncreasedItemsPerPage(currentState, newItemsPerPage, newItemsPerPage - currentViewPort + slotsMissing);
        animation = new IncreaseItemsPerPageAnimation(currentState, newState, this);
      }
      else
      {
        newState = GetNewStateForDecreasedItemsPerPage(currentState, newItemsPerPage);
        animation = new DecreaseItemsPerPageAnimation(currentState, newState, this);
      }

      return new ViewStateChangeData(currentState, newState, animation) { UIUpdateMethod = UIUpdateAction.Default };
    }

    private CarouselStateData GetNewStateForDecreasedItemsPerPage(CarouselStateData currentState, int newItemsPerPage)
    {
      if (newItemsPerPage == 0)
      {
        return GetValidState(currentState.ItemCount, newItemsPerPage, -1);
      }
      
      return GetValidState(currentState.ItemCount, newItemsPerPage, currentState.Offset);
    }

    private CarouselStateData GetNewStateForIncreasedItemsPerPage(CarouselStateData currentState, int newItemsPerPage, int additionalItems)
    {
      IEnumerable<CarouselItemPlaceholder> path = GetPathState(currentState);
      CarouselItemPlaceholder firstNotEmpthyItem = path.Where(ph => ph.ItemIndex >= 0).FirstOrDefault();
      CarouselItemPlaceholder lastNotEmpthyItem = path.Where(ph => ph.ItemIndex >= 0).LastOrDefault();
      int placesBefore = 0;
      int placesAfter = currentState.ItemCount;
      int newOffset = currentState.Offset;
      if (firstNotEmpthyItem != null)
      {
        placesBefore = firstNotEmpthyItem.ItemIndex;
      }

      if (lastNotEmpthyItem != null)
      {
        placesAfter = currentState.ItemCount - lastNotEmpthyItem.ItemIndex - 1;
      }

      if (placesBefore >= additionalItems)
      {
        // Do nothing - the needed places are before the start of the path, so no original item will be moved during the change.
        newOffset = currentState.Offset;
      }
      else if (placesAfter >= additionalItems)
      {
        // Move all the original items to the right so the can take the empty spaces after the path.
        newOffset = currentState.Offset + additionalItems;
      }

      return GetValidState(currentState.ItemCount, newItemsPerPage, newOffset);
    }

    private ViewStateChangeData GetStateChangeForItemsSourceChangeCore(
      CarouselStateData stateBeforeChange, SourceCollectionChangeInfo changeInfo)
    {
      switch (changeInfo.ChangeAction)
      {
        case NotifyCollectionChangedAction.Add:
          return GetUpdatedStateForAdd(stateBeforeChange, changeInfo);

        case NotifyCollectionChangedAction.Remove:
          return GetUpdatedStateForRemove(stateBeforeChange, changeInfo);

        case NotifyCollectionChangedAction.Reset:
          return GetUpdatedStateForReset(stateBeforeChange, changeInfo);

        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          return GetUpdatedStateForReplaceOrMove(stateBeforeChange);

        default:
          return null;
      }
    }

    private ViewStateChangeData GetUpdatedStateForReset(CarouselStateData stateBeforeChange,
      SourceCollectionChangeInfo changeInfo)
    {
      int newOffset = 0;
      int totalItems = changeInfo.TotalItemCount;
      int viewPort = stateBeforeChange.ViewPort;
      PathAnimation pathAnimation = null;

      // If the new source can fit the view-port and auto-load is enabled, we need to center the items.
      if (this.AutoLoadItems && changeInfo.TotalItemCount >= stateBeforeChange.ViewPort)
      {
        int halfCell = stateBeforeChange.ViewPort / 2;
        newOffset = stateBeforeChange.ViewPort - halfCell + Math.Min(changeInfo.TotalItemCount, stateBeforeChange.ViewPort) / 2;
        pathAnimation = new ItemMovementAnimation(
          stateBeforeChange, 
          GetValidState(changeInfo.TotalItemCount, stateBeforeChange.ViewPort, newOffset),
          this);
      }

      CarouselStateData newState = GetValidState(totalItems, viewPort, newOffset);

      return new ViewStateChangeData(stateBeforeChange, newState, pathAnimation) { UIUpdateMethod = UIUpdateAction.Reset };
    }

    private ViewStateChangeData GetUpdatedStateForAdd(CarouselStateData stateBeforeChange, SourceCollectionChangeInfo changeInfo)
    {
      int lastVisibleItemIndex = GetFirstVisibleItemIndex(stateBeforeChange);
      int firstVisibleItemIndex = GetLastVisibleItemIndex(stateBeforeChange);
      int newItemIndex = changeInfo.ChangeStartIndex;

      bool isValidIndex = newItemIndex >= 0;
      bool isBeforeFirstVisibleItem = newItemIndex <= lastVisibleItemIndex;
      bool isAfterLastVisibleItem = newItemIndex > firstVisibleItemIndex;
      bool isBeforeVisibleItem = isValidIndex && isBeforeFirstVisibleItem;
      UIUpdateAction updateAction = (isValidIndex && isAfterLastVisibleItem) ? UIUpdateAction.Default : UIUpdateAction.Reset;
      int newOffset = stateBeforeChange.Offset;
      int newItemCount = stateBeforeChange.ItemCount + 1;
      int viewPort = stateBeforeChange.ViewPort;

      if (isBeforeVisibleItem)
      {
        newOffset++;
      }

      return new ViewStateChangeData(
        stateBeforeChange, 
        GetValidState(newItemCount, viewPort, newOffset),
        null) { UIUpdateMethod = updateAction };
    }


    private ViewStateChangeData GetUpdatedStateForRemove(
      CarouselStateData stateBeforeChange, 
      SourceCollectionChangeInfo changeInfo)
    {
      // Calculate the index of the first and the last visible items.
      int lastVisibleItemIndex = GetFirstVisibleItemIndex(stateBeforeChange);
      int firstVisibleItemIndex = GetLastVisibleItemIndex(stateBeforeChange);
      int removeItemIndex = changeInfo.ChangeStartIndex;

      int numberOfRemovedItems = Math.Abs(stateBeforeChange.ItemCount - changeInfo.TotalItemCount);
      bool isValidIndex = removeItemIndex >= 0;
      bool isBeforeFirstVisibleItem = removeItemIndex <= lastVisibleItemIndex;
      bool isAfterLastVisibleItem = removeItemIndex > firstVisibleItemIndex;
      bool isBeforeVisibleItem = isValidIndex && isBeforeFirstVisibleItem;
      UIUpdateAction updateAction = (isValidIndex && isAfterLastVisibleItem) ? UIUpdateAction.Default : UIUpdateAction.Reset;
      int newOffset = stateBeforeChange.Offset;
      int newItemCount = stateBeforeChange.ItemCount - numberOfRemovedItems;
      int viewPort = stateBeforeChange.ViewPort;

      // If the item that is about to be removed is before the visible items we need to decrease the offset so
      // we prevent visual change of the view-port items.
      if (isBeforeVisibleItem)
      {
        newOffset = Math.Max(-1, stateBeforeChange.Offset - numberOfRemovedItems);
      }

      return new ViewStateChangeData(
        stateBeforeChange,
        GetValidState(newItemCount, viewPort, newOffset),
        null) { UIUpdateMethod = updateAction };
    }
  }
}
