/*
 * Computes start and end path fractions for each item when items per page shrink; reversing is not
 * supported.
 */
namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  internal class DecreaseItemsPerPageAnimation : PathAnimation
  {
    public DecreaseItemsPerPageAnimation(CarouselStateData currentState, CarouselStateData endState, State.PathStateBehavior behavior)
      : base(currentState, endState, behavior)
    {
    }

    public override PathAnimationData GetAnimationDataForItem(CarouselItemPlaceholder item, bool isInOld, bool isInNew)
    {
      // Items already shown start from their current PathFraction, so an item caught mid-animation
      // continues from where it is.
      double oldItemFraction = isInOld ? RadCarouselPanel.GetPathFraction(item.VisualElement) : this.PathEntryFraction;
      // Slots are mapped back to front: with 5 target slots, slot 0 uses visible control point 4.
      double newItemFraction = isInNew ? this.AnimationPath.GetVisibleControlPoint((this.TargetPathState.Count - this.TargetPathState.IndexOf(item)) - 1).PathFraction : this.PathExitFraction;

      return new PathAnimationData(newItemFraction, oldItemFraction);
    }

    public override void Reverse()
    {
      throw new System.NotSupportedException();
    }
  }
}
