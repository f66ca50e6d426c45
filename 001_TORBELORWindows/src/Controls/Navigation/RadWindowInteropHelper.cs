/*
 * Declares attached properties that hold window appearance settings on any DependencyObject:
 * transparency, an opaque fallback background, a clip corner radius, a title, an icon and taskbar
 * presence. Each Get/Set pair reads or writes its property directly and casts the stored value, so
 * callers need no reference to the property fields.
 */
namespace TORBELOR.Windows.Controls.Navigation
{
    using System.Windows;
    using System.Windows.Controls;    
    using System.Windows.Interop;
    using System.Windows.Media;
    
    public static class RadWindowInteropHelper
    {
        /// <summary>
        /// Registered with null metadata, so the default is a CornerRadius with every corner at
        /// zero.
        /// </summary>
        public static readonly DependencyProperty ClipMaskCornerRadiusProperty = DependencyProperty.RegisterAttached("ClipMaskCornerRadius", typeof(CornerRadius), typeof(RadWindowInteropHelper), null);
        /// <summary>
        /// Defaults to true, so transparency is allowed unless it is set to false.
        /// </summary>
        public static readonly DependencyProperty AllowTransparencyProperty = DependencyProperty.RegisterAttached("AllowTransparency", typeof(bool), typeof(RadWindowInteropHelper), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to a transparent brush rather than null, so GetOpaqueWindowBackground returns a
        /// usable brush even when it was never set.
        /// </summary>
        public static readonly DependencyProperty OpaqueWindowBackgroundProperty = DependencyProperty.RegisterAttached("OpaqueWindowBackground", typeof(Brush), typeof(RadWindowInteropHelper), new PropertyMetadata(Brushes.Transparent));
        /// <summary>
        /// Defaults to null, so GetTitle returns null until a title is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(RadWindowInteropHelper), new PropertyMetadata(null));
        public static readonly DependencyProperty IconProperty = DependencyProperty.RegisterAttached("Icon", typeof(ImageSource), typeof(RadWindowInteropHelper), null);
        /// <summary>
        /// Registered without metadata, so Icon defaults to null and ShowInTaskbar defaults to
        /// false.
        /// </summary>
        public static readonly DependencyProperty ShowInTaskbarProperty = DependencyProperty.RegisterAttached("ShowInTaskbar", typeof(bool), typeof(RadWindowInteropHelper), null);

        /// <summary>
        /// The unboxing cast cannot fail on the default, because the property is registered as bool
        /// with a bool default, and SetValue rejects values of any other type.
        /// </summary>
        public static bool GetAllowTransparency(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowTransparencyProperty);
        }

        public static void SetAllowTransparency(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowTransparencyProperty, value);
        }

        public static CornerRadius GetClipMaskCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(ClipMaskCornerRadiusProperty);
        }

        public static void SetClipMaskCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(ClipMaskCornerRadiusProperty, value);
        }

        public static Brush GetOpaqueWindowBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(OpaqueWindowBackgroundProperty);
        }

        public static void SetOpaqueWindowBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(OpaqueWindowBackgroundProperty, value);
        }

        public static string GetTitle(DependencyObject obj)
        {
            return (string)obj.GetValue(TitleProperty);
        }

        public static void SetTitle(DependencyObject obj, string value)
        {
            obj.SetValue(TitleProperty, value);
        }

        public static ImageSource GetIcon(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(IconProperty);
        }

        public static void SetIcon(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(IconProperty, value);
        }

        public static bool GetShowInTaskbar(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowInTaskbarProperty);
        }

        public static void SetShowInTaskbar(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowInTaskbarProperty, value);
        }
    }
}
