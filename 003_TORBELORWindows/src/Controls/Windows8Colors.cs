/*
 * Turns a Windows8ColorType value, set as the attached Color property on a SolidColorBrush or
 * GradientStop, into a binding from that object's Color to the matching property of the shared
 * Windows8Palette.Palette. Setting the attached value first marks the object through
 * Windows8Palette.IsFreezableProperty, then picks a palette property name from the enum and binds
 * to it. The internal helpers turn the same enum into the palette's dependency properties through
 * a static list indexed by the enum's integer value, so other code can read the current palette
 * color for an enum value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Provides Windows 8 color resources.
    /// </summary>
    [Obsolete("Use Windows8Palette and the Windows8Palette.Palette instance. For XAML resources merge the Windows8Resources resource dictionary in your styles and set Windows8ResourceExtension for color value.")]
    public sealed class Windows8Colors
    {
        #region [Public properties]

        /// <summary>
        /// The static and instance properties return the same Windows8Palette.Palette object; the
        /// instance form serves bindings whose source is a Windows8Colors object.
        /// </summary>
        [Obsolete("Use Windows8Palette.Palette instead.")]
        public static Windows8Palette PaletteInstance
        {
            get { return Windows8Palette.Palette; }
        }
        public Windows8Palette Palette
        {
            get { return Windows8Palette.Palette; }
        }
        
        #endregion

        #region [Public static dependency property registrations]

        /// <summary>
        /// Defaults to NonWindows8. Every change runs OnColorPropertyChanged, which acts on the new
        /// value only.
        /// </summary>
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.RegisterAttached("Color", typeof(Windows8ColorType), typeof(Windows8Colors),
            new PropertyMetadata(Windows8ColorType.NonWindows8, new PropertyChangedCallback(OnColorPropertyChanged)));

        #endregion

        #region [Public methods]

        public static Windows8ColorType GetColor(DependencyObject obj)
        {
            return (Windows8ColorType)obj.GetValue(ColorProperty);
        }

        [Obsolete("Bind the Color to a color property of a Windows8Colors instance instead and set Windows8Palette.IsFreezable attached proeprty to true.")]
        public static void SetColor(DependencyObject obj, Windows8ColorType value)
        {
            obj.SetValue(ColorProperty, value);
        }

        #endregion

        #region [Private static properties]

        /// <summary>
        /// Filled once by the static constructor and only read afterwards, through
        /// GetColorProperty(Windows8ColorType).
        /// </summary>
        private static IList<DependencyProperty> colorProperties;

        #endregion

        #region [Constructors]

        public Windows8Colors()
        {
        }

        static Windows8Colors()
        {
            // The position in this list is the lookup key. For GetColorProperty to return the
            // matching property, each enum member's integer value must equal its position here:
            // Accent 0, Basic 1, Strong 2, Main 3, Marker 4 and Validation 5.
            colorProperties = new List<DependencyProperty>()
            {
                Windows8Palette.AccentColorProperty,
                Windows8Palette.BasicColorProperty,
                Windows8Palette.StrongColorProperty,
                Windows8Palette.MainColorProperty,
                Windows8Palette.MarkerColorProperty,
                Windows8Palette.ValidationColorProperty
            };
        }

        #endregion

        #region [Private static methods]

        private static void OnColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            Windows8ColorType oldValue = (Windows8ColorType)args.OldValue;
            Windows8ColorType newValue = (Windows8ColorType)args.NewValue;
            // IsFreezable is set to true before the switch, so it is set even when the new value
            // maps to no palette property.
            d.SetValue(Windows8Palette.IsFreezableProperty, true);
            string paletteProperty = null;
            // NonWindows8 and any unlisted value leave paletteProperty null, so no binding is
            // made. A binding made for an earlier value is not cleared.
            switch (newValue)
            {
                case Windows8ColorType.Accent:
                    paletteProperty = "AccentColor";
                    break;
                case Windows8ColorType.Basic:
                    paletteProperty = "BasicColor";
                    break;
                case Windows8ColorType.Strong:
                    paletteProperty = "StrongColor";
                    break;
                case Windows8ColorType.Main:
                    paletteProperty = "MainColor";
                    break;
                case Windows8ColorType.Marker:
                    paletteProperty = "MarkerColor";
                    break;
                case Windows8ColorType.Validation:
                    paletteProperty = "ValidationColor";
                    break;
                default:
                    break;
            }
            if (paletteProperty != null)
            {
                // The binding path is the palette property's name, resolved against the shared
                // palette. The target property comes from the object's type through the
                // DependencyObject overload of GetColorProperty.
                BindingOperations.SetBinding(d, GetColorProperty(d), new Binding(paletteProperty) { Source = Windows8Palette.Palette});
            }
        }

        #endregion

        #region [Internal static methods]

        internal static DependencyProperty GetColorProperty(Windows8ColorType color)
        {
            // For example, Main casts to 3 and returns MainColorProperty. A cast value outside 0
            // to 5 makes the List indexer throw ArgumentOutOfRangeException.
            return colorProperties[(int)color];
        }
        internal static Color GetColorValue(Windows8ColorType color)
        {
            // Reads the current value from the shared palette instance, not from any brush bound
            // to it.
            return (Color)Windows8Palette.Palette.GetValue(GetColorProperty(color));
        }

        #endregion

        #region [Private static methods]

        /// <summary>
        /// Picks the Color property for the two supported types and returns null for any other
        /// object.
        /// </summary>
        private static DependencyProperty GetColorProperty(DependencyObject freezable)
        {
            DependencyProperty colorProperty = null;
            if (freezable is SolidColorBrush)
            {
                colorProperty = SolidColorBrush.ColorProperty;
            }
            else if (freezable is GradientStop)
            {
                colorProperty = GradientStop.ColorProperty;
            }
            return colorProperty;
        }

        #endregion
    }
}
