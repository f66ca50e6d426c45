/*
 * Computes start and end path fractions for each item when items per page grow; reversing is not
 * supported.
 */
namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  internal class IncreaseItemsPerPageAnimation : PathAnimation
  {
    public IncreaseItemsPerPageAnimation(CarouselStateData currentState, CarouselStateData endState, State.PathStateBehavior behavior)
      : base(currentState, endState, behavior)
    {
    }

    public override PathAnimationData GetAnimationDataForItem(CarouselItemPlaceholder item, bool isInOld, bool isInNew)
    {
      // Items new to the path come in from the exit end when the offset stays the same or falls,
      // and from the entry end otherwise.
      double oldItemFraction = this.TargetState.Offset <= this.InitialState.Offset ? this.PathExitFraction : this.PathEntryFraction;

      if (isInOld)
      {
        // Items already on the path start from their current PathFraction instead.
        oldItemFraction = RadCarouselPanel.GetPathFraction(item.VisualElement);
      }

      double newItemFraction = isInNew ? this.AnimationPath.GetVisibleControlPoint((this.TargetPathState.Count - this.TargetPathState.IndexOf(item)) - 1).PathFraction : this.PathExitFraction;

      return new PathAnimationData(newItemFraction, oldItemFraction);
    }

    public override void Reverse()
    {
      throw new System.NotSupportedException();
    }
  }
}
