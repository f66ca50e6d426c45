/*
 * Shows one field of a carousel record as a header and content pair. The DataContext is expected
 * to be a FieldDescriptor, and Data is the record object. On its first load it fills the header
 * with the field's UniqueName and binds the content to the record property of that name, unless
 * either was already set. Its theme comes from the RadCarousel above it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Data;
using TORBELOR.Windows.Controls;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    public class CarouselDataFieldPresenter : HeaderedContentControl, IThemable
    {
        public static readonly DependencyProperty DataProperty;

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        static CarouselDataFieldPresenter()
        {
            CarouselDataFieldPresenter.DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(CarouselDataFieldPresenter));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselDataFieldPresenter), new FrameworkPropertyMetadata(typeof(CarouselDataFieldPresenter)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs on each template application, so the presenter takes the theme of the carousel
            // it sits in.
            StyleManager.SetThemeFromParent(this, this.ParentOfType<RadCarousel>());
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselDataFieldPresenter));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(CarouselDataFieldPresenter));

            this.Loaded += CarouselDataFieldPresenter_Loaded;
        }

        private void CarouselDataFieldPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            // Throws if DataContext holds anything other than a FieldDescriptor.
            FieldDescriptor field = (FieldDescriptor)this.DataContext;
            if (this.Header == null)
            {
                this.Header = field.UniqueName;
            }

            if (this.Content == null)
            {
                // Source is the value of Data at load time, so later changes to Data don't
                // retarget the binding; for example, UniqueName "Price" binds Content to
                // Data.Price.
                this.SetBinding(ContentControl.ContentProperty, new Binding(field.UniqueName) { Source = this.Data });
            }

            // Detached after the first run, so a later Loaded event, such as after re-adding to
            // the visual tree, doesn't redo the setup.
            this.Loaded -= CarouselDataFieldPresenter_Loaded;
        }
    }
}
