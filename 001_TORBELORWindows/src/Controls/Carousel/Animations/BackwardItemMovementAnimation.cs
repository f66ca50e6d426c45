/*
 * Pins the movement direction to backward, so the base constructor makes items enter the path at
 * fraction 1.0 and leave at 0.0.
 */
namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  internal class BackwardItemMovementAnimation : ItemMovementAnimation
  {
    public BackwardItemMovementAnimation(CarouselStateData currentState, CarouselStateData endState, State.PathStateBehavior behavior)
      : base(currentState, endState, behavior)
    {
    }

    public override bool IsForward
    {
      get
      {
        return false;
      }
    }
  }
}
