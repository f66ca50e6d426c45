/*
 * A GroupBox that clips its template's border so the header looks cut out of the border stroke.
 * OnApplyTemplate finds PART_Header and PART_Border and subscribes to SizeChanged on both. Each
 * resize rebuilds the clip from the two layout slots. If either part is missing, no handlers are
 * attached and the border stays unclipped.
 */
namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    [TemplatePart(Name = "PART_Border", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_Header", Type = typeof(FrameworkElement))]
    public class GroupBox : System.Windows.Controls.GroupBox
    {
        private FrameworkElement header;
        private FrameworkElement border;

        static GroupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupBox), new FrameworkPropertyMetadata(typeof(GroupBox)));
        }

        public GroupBox()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are detached from the previous template's parts before the fields are
            // replaced, so old elements stop calling this control. Both parts are only ever hooked
            // together, so checking both here matches that.
            if ((header != null) && (border != null))
            {
                header.SizeChanged -= GroupBoxSizeChanged;
                border.SizeChanged -= GroupBoxSizeChanged;
            }

            header = this.GetTemplateChild("PART_Header") as FrameworkElement;
            border = this.GetTemplateChild("PART_Border") as FrameworkElement;

            if ((header != null) && (border != null))
            {
                // The border starts with no clip; a correct clip can only be built once both parts
                // have been measured and SizeChanged fires.
                border.Clip = null;

                // We register for the size changed event instead of overriding MeasureOverride and/or ArrangeOverride because
                // we want to ensure that the GroupBox's ActualHeight or ActualWidth, which can determined automatically or
                // changed by an external caller, has already been processsed before we calculate the geometry..
                header.SizeChanged += GroupBoxSizeChanged;
                border.SizeChanged += GroupBoxSizeChanged;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(GroupBox));
        }

        private void GroupBoxSizeChanged(object sender, EventArgs e)
        {
            if ((header != null) && (border != null))
            {
                Rect headerSlot = LayoutInformation.GetLayoutSlot(header);
                Rect borderSlot = LayoutInformation.GetLayoutSlot(border);

                // Position the header Rect (clipping rect) relative to the border Rect (clip target).
                headerSlot.X -= borderSlot.X;
                // Clip is in the border's own coordinates, so the header slot is shifted by the
                // border's offset. Example: header (10,0,60,20) and border (0,10,200,100) give a
                // header rect of (10,-10,60,20).
                headerSlot.Y -= borderSlot.Y;

                // Add an extra pixel around the border so that the rendered stroke isn't clipped.
                borderSlot.X = -1;
                borderSlot.Y = -1;
                borderSlot.Width += 2;
                // Continuing the example, the border rect becomes (-1,-1,202,102), measured from
                // the border's own origin.
                borderSlot.Height += 2;

                // A GeometryGroup uses the EvenOdd fill rule by default, so the area where the
                // header rect overlaps the border rect is left out of the clip. The stroke is
                // therefore hidden behind the header while the rest of the border still draws.
                GeometryGroup geometry = new GeometryGroup();
                geometry.Children.Add(new RectangleGeometry { Rect = headerSlot });
                geometry.Children.Add(new RectangleGeometry { Rect = borderSlot });

                border.Clip = geometry;
            }
        }
    }
}
