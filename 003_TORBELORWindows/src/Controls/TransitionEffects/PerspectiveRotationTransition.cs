/*
 * Computes each frame's 3D state for a transition in which the old content turns away and the new
 * content turns in about the same axis. Progress is eased separately for each plane, scaled into a
 * rotation, and assigned to the X or Y axis with a sign chosen by Direction. The old plane runs
 * from 0 to RotationLength and the new plane from minus RotationLength to 0. The result is
 * returned as a PerspectiveTransitionState, whose depth order switches once the new plane's eased
 * progress passes 0.5.
 */
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public sealed class PerspectiveRotationTransition : PerspectiveTransition
    {
        /// <summary>
        /// Centers of rotation start at 0.5 on X and Y and at 0 on Z; RotationLength 180 and
        /// CameraDistance 2 are the other defaults.
        /// </summary>
        public PerspectiveRotationTransition()
        {
            this.NewPlaneCenterOfRotationX = 0.5;
            this.NewPlaneCenterOfRotationY = 0.5;

            this.OldPlaneCenterOfRotationX = 0.5;
            this.OldPlaneCenterOfRotationY = 0.5;

            this.RotationLength = 180;
            this.CameraDistance = 2;
        }

        /// <summary>
        /// When null, the plane follows raw progress; an easing set on only one plane lets the two
        /// planes move out of step.
        /// </summary>
        public IEasingFunction NewPlaneEasing { get; set; }

        public IEasingFunction OldPlaneEasing { get; set; }

        /// <summary>
        /// Top and Bottom rotate about X, while Right and every other value rotate about Y, each
        /// with its own sign.
        /// </summary>
        public RotationDirection Direction { get; set; }

        public double RotationLength { get; set; }

        public double CameraDistance { get; set; }

        public double NewPlaneCenterOfRotationX { get; set; }

        public double NewPlaneCenterOfRotationY { get; set; }

        public double NewPlaneCenterOfRotationZ { get; set; }

        public double OldPlaneCenterOfRotationX { get; set; }

        public double OldPlaneCenterOfRotationY { get; set; }

        public double OldPlaneCenterOfRotationZ { get; set; }

        public bool NewPlaneRenderBack { get; set; }

        public bool OldPlaneRenderBack { get; set; }

        internal override PerspectiveTransitionState OnProgressChanged(double progress)
        {
            var newPlaneProgress = NewPlaneEasing == null ? progress : NewPlaneEasing.Ease(progress);
            var oldPlaneProgress = OldPlaneEasing == null ? progress : OldPlaneEasing.Ease(progress);

            var rotationLength = RotationLength;
            // Example with 180 and an uneased progress of 0.25: the new plane gets -135 and the
            // old plane 45; at progress 1 the new plane reaches 0 and the old one 180.
            var newPlaneRotation = rotationLength * (newPlaneProgress - 1);
            var oldPlaneRotation = rotationLength * oldPlaneProgress;

            // The offsets stay zero in this transition, and only the rotation fields below are
            // filled in.
            var newPlaneLocalOffsetX = 0.0;
            var newPlaneLocalOffsetY = 0.0;
            var newPlaneRotationX = 0.0;
            var newPlaneRotationY = 0.0;

            var oldPlaneLocalOffsetX = 0.0;
            var oldPlaneLocalOffsetY = 0.0;
            var oldPlaneRotationX = 0.0;
            var oldPlaneRotationY = 0.0;

            switch (Direction)
            {
                // Any Direction other than Top, Right or Bottom lands here, so the 0.25 example
                // becomes a Y rotation of 135 for the new plane and -45 for the old one.
                default:
                    {
                        newPlaneRotationY = -newPlaneRotation;
                        oldPlaneRotationY = -oldPlaneRotation;
                    }
                    break;
                case RotationDirection.Top:
                    {
                        newPlaneRotationX = newPlaneRotation;
                        oldPlaneRotationX = oldPlaneRotation;
                    }
                    break;
                case RotationDirection.Right:
                    {
                        newPlaneRotationY = newPlaneRotation;
                        oldPlaneRotationY = oldPlaneRotation;
                    }
                    break;
                case RotationDirection.Bottom:
                    {
                        newPlaneRotationX = -newPlaneRotation;
                        oldPlaneRotationX = -oldPlaneRotation;
                    }
                    break;
            }

            // Both planes get a white color multiply, RotationZ and LocalOffsetZ keep their
            // default of zero, and the new plane is drawn in front only when its eased progress is
            // strictly above 0.5.
            return new PerspectiveTransitionState()
            {
                CameraDistance = CameraDistance,
                NewPlaneColorMultiply = Colors.White,
                OldPlaneColorMultiply = Colors.White,
                NewPlaneRenderBack = NewPlaneRenderBack,
                OldPlaneRenderBack = OldPlaneRenderBack,
                IsNewInFrontOfOld = newPlaneProgress > 0.5,
                OldPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    CenterOfRotationX = OldPlaneCenterOfRotationX,
                    CenterOfRotationY = OldPlaneCenterOfRotationY,
                    CenterOfRotationZ = OldPlaneCenterOfRotationZ,
                    LocalOffsetX = oldPlaneLocalOffsetX,
                    LocalOffsetY = oldPlaneLocalOffsetY,
                    RotationX = oldPlaneRotationX,
                    RotationY = oldPlaneRotationY
                },
                NewPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    CenterOfRotationX = NewPlaneCenterOfRotationX,
                    CenterOfRotationY = NewPlaneCenterOfRotationY,
                    CenterOfRotationZ = NewPlaneCenterOfRotationZ,
                    LocalOffsetX = newPlaneLocalOffsetX,
                    LocalOffsetY = newPlaneLocalOffsetY,
                    RotationX = newPlaneRotationX,
                    RotationY = newPlaneRotationY
                }
            };
        }
    }
}
