/*
 * Pins the movement direction to forward, so the base constructor makes items enter the path at
 * fraction 0.0 and leave at 1.0.
 */
namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  internal class ForwardItemMovementAnimation : ItemMovementAnimation
  {
    public ForwardItemMovementAnimation(CarouselStateData currentState, CarouselStateData endState, State.PathStateBehavior behavior)
      : base(currentState, endState, behavior)
    {
    }

    public override bool IsForward
    {
      get
      {
        return true;
      }
    }
  }
}
