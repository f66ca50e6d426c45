/*
 * The shader effect of the perspective transitions. On each Progress change it asks the transition
 * for its PerspectiveTransitionState and turns each plane into shader constants: the plane, a unit
 * square, is rotated about its centre of rotation, offset and projected by a Simple3D camera at
 * the state's CameraDistance, and the inverse of the map from the plane onto that quad goes to the
 * shader as three columns U, V and W, so that an output point (x, y) shows the plane's point
 * ((x, y, 1)·U / (x, y, 1)·W, (x, y, 1)·V / (x, y, 1)·W). A plane that shows its back without
 * RenderBack, or is seen edge-on, gets a transparent colour multiply.
 * Registers: c1-c3 old plane U, V, W; c4-c6 new plane U, V, W; c7 and c8 the old and new colour
 * multiplies; c9 is 1 when the new plane is in front of the old one, else 0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class PerspectiveTransitionEffect : BaseTransitionEffect
    {
        private static readonly DependencyProperty OldPlaneUProperty = DependencyProperty.Register("OldPlaneU", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(1)));
        private static readonly DependencyProperty OldPlaneVProperty = DependencyProperty.Register("OldPlaneV", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(2)));
        private static readonly DependencyProperty OldPlaneWProperty = DependencyProperty.Register("OldPlaneW", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(3)));
        private static readonly DependencyProperty NewPlaneUProperty = DependencyProperty.Register("NewPlaneU", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(4)));
        private static readonly DependencyProperty NewPlaneVProperty = DependencyProperty.Register("NewPlaneV", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(5)));
        private static readonly DependencyProperty NewPlaneWProperty = DependencyProperty.Register("NewPlaneW", typeof(Point3D), typeof(PerspectiveTransitionEffect), new PropertyMetadata(new Point3D(), PixelShaderConstantCallback(6)));
        private static readonly DependencyProperty OldPlaneColorProperty = DependencyProperty.Register("OldPlaneColor", typeof(Color), typeof(PerspectiveTransitionEffect), new PropertyMetadata(Colors.White, PixelShaderConstantCallback(7)));
        private static readonly DependencyProperty NewPlaneColorProperty = DependencyProperty.Register("NewPlaneColor", typeof(Color), typeof(PerspectiveTransitionEffect), new PropertyMetadata(Colors.White, PixelShaderConstantCallback(8)));
        private static readonly DependencyProperty IsNewInFrontOfOldProperty = DependencyProperty.Register("IsNewInFrontOfOld", typeof(double), typeof(PerspectiveTransitionEffect), new PropertyMetadata(0.0, PixelShaderConstantCallback(9)));

        private readonly Func<double, PerspectiveTransitionState> stateOf;

        static PerspectiveTransitionEffect()
        {
            // Merged after the base's callback, which sends Progress to register c0.
            ProgressProperty.OverrideMetadata(typeof(PerspectiveTransitionEffect), new UIPropertyMetadata(OnProgressChanged));
        }

        public PerspectiveTransitionEffect(Func<double, PerspectiveTransitionState> stateOf)
        {
            this.stateOf = stateOf;
            UpdatePlanes(Progress);
        }

        private static void OnProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The base constructor pushes Progress before stateOf is set; the constructor above
            // then draws the first state itself.
            PerspectiveTransitionEffect effect = (PerspectiveTransitionEffect)d;
            if (effect.stateOf != null)
            {
                effect.UpdatePlanes((double)e.NewValue);
            }
        }

        private void UpdatePlanes(double progress)
        {
            PerspectiveTransitionState state = stateOf(progress);

            // With this field of view an unturned plane at CameraDistance fills the view; Scale
            // 0.5 puts the view's edges at -0.5 and 0.5, and UpdatePlane shifts them to 0 and 1.
            double fov = 2 * Math.Atan(0.5 / state.CameraDistance) * 180 / Math.PI;
            Simple3D.PerspectiveCamera camera = Simple3D.PerspectiveCamera.CreateLookAtCenterPerspectiveCamera(state.CameraDistance, fov);
            camera.Scale = 0.5;

            UpdatePlane(camera, state.OldPlaneTransform, state.OldPlaneColorMultiply, state.OldPlaneRenderBack, OldPlaneUProperty, OldPlaneVProperty, OldPlaneWProperty, OldPlaneColorProperty);
            UpdatePlane(camera, state.NewPlaneTransform, state.NewPlaneColorMultiply, state.NewPlaneRenderBack, NewPlaneUProperty, NewPlaneVProperty, NewPlaneWProperty, NewPlaneColorProperty);
            SetValue(IsNewInFrontOfOldProperty, state.IsNewInFrontOfOld ? 1.0 : 0.0);
        }

        private void UpdatePlane(Simple3D.Camera camera, PerspectiveTransitionPlaneState plane, Color colorMultiply, bool renderBack, DependencyProperty u, DependencyProperty v, DependencyProperty w, DependencyProperty color)
        {
            // The plane spans -0.5 to 0.5 with Y down, as texture coordinates do; its centre of
            // rotation is given in the plane's own 0 to 1 coordinates.
            Point3D center = new Point3D(plane.CenterOfRotationX - 0.5, plane.CenterOfRotationY - 0.5, plane.CenterOfRotationZ);
            Matrix3D transform = Matrix3D.Identity;
            transform.RotateAt(new Quaternion(new Vector3D(1, 0, 0), plane.RotationX), center);
            transform.RotateAt(new Quaternion(new Vector3D(0, 1, 0), plane.RotationY), center);
            transform.RotateAt(new Quaternion(new Vector3D(0, 0, 1), plane.RotationZ), center);
            transform.Translate(new Vector3D(plane.LocalOffsetX, plane.LocalOffsetY, plane.LocalOffsetZ));

            Simple3D.Point3D[] corners =
            {
                new Simple3D.Point3D(-0.5, -0.5, 0),
                new Simple3D.Point3D(0.5, -0.5, 0),
                new Simple3D.Point3D(-0.5, 0.5, 0),
                new Simple3D.Point3D(0.5, 0.5, 0)
            };
            Point[] quad = camera.Project(Simple3D.ThreeDTools.Transform(corners, transform));
            for (int i = 0; i < quad.Length; i++)
            {
                quad[i].Offset(0.5, 0.5);
            }

            // Seen from the back, the quad's corners turn the other way round.
            bool showsBack = Vector.CrossProduct(quad[1] - quad[0], quad[2] - quad[0]) < 0;
            Matrix3D map = Simple3D.Rad3D.CalculateNewTransform(new Size(1, 1), quad[0], quad[1], quad[2], quad[3]);
            double determinant = map.Determinant;
            if ((showsBack && !renderBack) || double.IsNaN(determinant) || double.IsInfinity(determinant) || determinant == 0)
            {
                map = Matrix3D.Identity;
                colorMultiply = Colors.Transparent;
            }
            else
            {
                map.Invert();
            }

            SetValue(u, new Point3D(map.M11, map.M21, map.OffsetX));
            SetValue(v, new Point3D(map.M12, map.M22, map.OffsetY));
            SetValue(w, new Point3D(map.M14, map.M24, map.M44));
            SetValue(color, colorMultiply);
        }
    }
}
