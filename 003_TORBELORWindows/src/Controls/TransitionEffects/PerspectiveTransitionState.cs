/*
 * Describes one frame of a perspective transition: the camera distance, each plane's transform and
 * color multiply, the back-face flags, and which plane is drawn in front.
 */
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class PerspectiveTransitionState
    {
        public double CameraDistance { get; set; }

        /// <summary>
        /// Null unless assigned; PerspectiveRotationTransition always sets both transforms.
        /// </summary>
        public PerspectiveTransitionPlaneState NewPlaneTransform { get; set; }

        public PerspectiveTransitionPlaneState OldPlaneTransform { get; set; }

        public Color NewPlaneColorMultiply { get; set; }

        public Color OldPlaneColorMultiply { get; set; }
        
        public bool IsNewInFrontOfOld { get; set; }

        public bool NewPlaneRenderBack { get; set; }

        public bool OldPlaneRenderBack { get; set; }
    }
}
