/*
 * Moves items along the path when the offset changes, and the direction decides which end items
 * enter and leave by. The constructor reads IsForward, which subclasses pin and the base derives
 * from the two offsets. GetAnimationDataForItem adjusts the base fractions so that no item runs
 * against that direction, and Reverse swaps the entry and exit ends.
 */
using System.Collections.Generic;
using TORBELOR.Windows.Controls.Carousel.State;

namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  internal class ItemMovementAnimation : PathAnimation
  {
    private List<CarouselItemPlaceholder> itemsToAnimated = new List<CarouselItemPlaceholder>();

    public ItemMovementAnimation(CarouselStateData currentState, CarouselStateData endState, PathStateBehavior behavior)
      : base(currentState, endState, behavior)
    {
      // InitialState and TargetState are set by the base constructor before this body runs, so the
      // offset comparison in IsForward is valid here.
      if (this.IsForward)
      {
        this.PathExitFraction = 1.0;
        this.PathEntryFraction = 0.0;
      }
      else
      {
        this.PathExitFraction = 0.0;
        this.PathEntryFraction = 1.0;
      }
    }

    /// <summary>
    /// The new offset is clamped to a valid state for the current item count and view port.
    /// </summary>
    public ItemMovementAnimation(CarouselStateData currentState, int newOffset, PathStateBehavior behavior)
      : this(currentState, behavior.GetValidState(currentState.ItemCount, currentState.ViewPort, newOffset), behavior)
    {
    }

    public virtual bool IsForward
    {
      get
      {
        return this.TargetState.Offset > this.InitialState.Offset;
      }
    }

    public override PathAnimationData GetAnimationDataForItem(CarouselItemPlaceholder item, bool isInOld, bool isInNew)
    {
      PathAnimationData initialItemData = base.GetAnimationDataForItem(item, isInOld, isInNew); 
      double enterFraction = initialItemData.AnimationStartFraction;
      double exitFraction = initialItemData.AnimationEndFraction;
      // Moving forward, an item with start 0.8 and end 0.2 would run backward, so it starts at the
      // entry fraction 0.0 instead.
      if (this.IsForward && exitFraction < enterFraction)
      {
        enterFraction = this.PathEntryFraction;
      }

      if (!this.IsForward && exitFraction > enterFraction)
      {
        enterFraction = this.PathEntryFraction;
      }

      return new PathAnimationData(exitFraction, enterFraction);
    }

    public override void Reverse()
    {
      double fractionTemp = this.PathExitFraction;
      this.PathExitFraction = this.PathEntryFraction;
      this.PathEntryFraction = fractionTemp;
      PathAnimation.ReverseAnimationData(this.itemsToAnimated);
    }

    /// <summary>
    /// Gets a value indicating if the given offset is the same as the offset we are starting from.
    /// </summary>
    /// <param name="offset">The offset to check.</param>
    /// <returns>True if the offset values are the same and false otherwise.</returns>
    public bool OffsetIsTheSameAsStartingOffset(int offset)
    {
      return this.InitialState.Offset == offset;
    }

    /// <summary>
    /// True when the other movement ends at this one's starting offset, so it undoes this move.
    /// </summary>
    public override bool IsOpposite(PathAnimation animation)
    {
      ItemMovementAnimation move = animation as ItemMovementAnimation;
      if (move != null)
      {
        return this.InitialState.Offset == move.TargetState.Offset;
      }

      return false;
    }
  }
}
