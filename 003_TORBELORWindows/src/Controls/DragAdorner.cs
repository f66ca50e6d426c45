/*
 * Draws a semi-transparent live image of an element in the adorner layer as a drag preview that
 * can be shifted by an offset. The constructor paints a Rectangle with a VisualBrush of the
 * element, and that rectangle is the adorner's only visual child. Measuring reports the element's
 * rendered size, and arranging stretches the rectangle over the final size. GetDesiredTransform
 * appends a translation by the offsets, with X mirrored when the element's flow direction differs
 * from the layer's. Setting an offset asks the parent AdornerLayer to update, which applies the
 * new transform.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORBELOR.Windows.Controls
{
    internal class DragAdorner : Adorner
    {
        #region Constructor
        public DragAdorner(UIElement adornedElement, AdornerLayer adornerLayer)
            : base(adornedElement)
        { 
            // Stretch None with top-left alignment draws the element at its own size from the
            // corner instead of scaling it to the rectangle. The 0.75 opacity lets what lies
            // beneath show through.
            VisualBrush brush = new VisualBrush(adornedElement) 
                { 
                    Opacity = 0.75, 
                    Stretch = Stretch.None, 
                    AlignmentX = AlignmentX.Left, 
                    AlignmentY = AlignmentY.Top 
                };

            mAdornedElementImage = new Rectangle();
            mAdornedElementImage.Fill = brush;

            FrameworkElement fe = adornedElement as FrameworkElement;
            FrameworkElement adornerLayerElement = adornerLayer as FrameworkElement;
            if (fe != null && adornerLayerElement != null)
            {
                // Check if we should invert the X-Axis (user is using RTL, and the adorned element is LTR)
                if (fe.FlowDirection != adornerLayerElement.FlowDirection)
                {
                    mInvertXAxis = true;
                }
            }
        }
        #endregion


        #region Methods
        protected override Size ArrangeOverride(Size finalSize)
        {
            mAdornedElementImage.Width = finalSize.Width;
            mAdornedElementImage.Height = finalSize.Height;
            mAdornedElementImage.Arrange(new Rect(finalSize));

            return finalSize;
        }

        #region GetDesiredTransform
        /// <summary>
        /// Example: offsets (30, 10) with the X axis inverted give a translation of (-30, 10),
        /// applied after the base transform.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup transformGroup = new GeneralTransformGroup();

            transformGroup.Children.Add(base.GetDesiredTransform(transform));
            transformGroup.Children.Add(new TranslateTransform(mInvertXAxis ? -mOffsetX : mOffsetX, mOffsetY));

            return transformGroup;
        }
        #endregion

        /// <summary>
        /// Only index 0 is valid, matching a VisualChildrenCount of 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Index must be zero: a DragAdorner can only have one child.");
            }

            return mAdornedElementImage;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Measures the adorned element itself and reports its rendered size, so the preview takes
        /// the element's size rather than the constraint's.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            AdornedElement.Measure(constraint);
            return AdornedElement.RenderSize;
        }
        #endregion

        #region SetOffset
        public void SetOffset(double offsetX, double offsetY)
        {
            mOffsetX = offsetX;
            mOffsetY = offsetY;

            UpdatePosition();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Does nothing until the adorner has a parent AdornerLayer.
        /// </summary>
        private void UpdatePosition()
        {
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
                adornerLayer.Update(this.AdornedElement);
        }
        #endregion

        #region Public Properties
        public double OffsetX
        {
            get { return mOffsetX; }
            set
            {
                mOffsetX = value;
                UpdatePosition();
            }
        }

        public double OffsetY
        {
            get { return mOffsetY; }
            set
            {
                mOffsetY = value;
                UpdatePosition();
            }
        }
        #endregion

        #region Fields
        private Rectangle mAdornedElementImage;
        private bool mInvertXAxis;
        private double mOffsetX;
        private double mOffsetY;
        #endregion
    }
}
