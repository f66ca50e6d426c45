/*
 * Records one transition between two carousel states and the animation that plays it.
 */
using TORBELOR.Windows.Controls.Carousel.Animations;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class ViewStateChangeData
    {
        public ViewStateChangeData(CarouselStateData oldState, CarouselStateData newState, PathAnimation newStateTransitionAnimation)
        {
            this.OldState = oldState;
            this.NewState = newState;
            this.NewStateTransitionAnimation = newStateTransitionAnimation;
        }

        public CarouselStateData OldState { get; private set; }

        public CarouselStateData NewState { get; private set; }

        public PathAnimation NewStateTransitionAnimation { get; private set; }

        /// <summary>
        /// The only settable member; it is assigned after construction.
        /// </summary>
        public UIUpdateAction UIUpdateMethod { get; set; }
    }
}
