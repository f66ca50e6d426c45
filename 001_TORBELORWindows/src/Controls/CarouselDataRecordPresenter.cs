/*
 * Control that shows a whole carousel record. Its template is expected to supply a Panel part
 * named PART_DataFieldsHost. It uses its own type as the default style key and takes the theme of
 * its parent RadCarousel when the template is applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    [TemplatePart(Name = "PART_DataFieldsHost", Type = typeof(Panel))]
    public class CarouselDataRecordPresenter : Control, IThemable
    {
        static CarouselDataRecordPresenter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselDataRecordPresenter), new FrameworkPropertyMetadata(typeof(CarouselDataRecordPresenter)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            StyleManager.SetThemeFromParent(this, this.ParentOfType<RadCarousel>());
        }

        /// <summary>
        /// Restores the same default style key that OnInitialized sets.
        /// </summary>
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselDataRecordPresenter));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(CarouselDataRecordPresenter));
        }
    }
}
