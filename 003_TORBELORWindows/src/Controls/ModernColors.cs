/*
 * An older, obsolete way to color a SolidColorBrush or GradientStop from the shared modern
 * palette. Setting the Color attached property binds the object's own color to the matching
 * ModernPalette property, so later palette changes flow into it. Before binding, the object is
 * also marked with ModernPalette's IsFreezable flag. The instance Palette and the static
 * PaletteInstance both just return ModernPalette.Palette.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    [Obsolete("To modify colors use ModernPalette and the ModernPalette.Palette instance. For XAML resources merge the ModernResources resource dictionary in your styles and set ModernResourceExtension for color value."), EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModernColors
    {
        public ModernColors()
        {
        }

        public ModernPalette Palette
        {
            get { return ModernPalette.Palette; }
        }

        #region Attached property

        /// <summary>
        /// The default is NonModern, which maps to no palette color, so an object without this
        /// property set is never bound.
        /// </summary>
        [Obsolete("Use the ModernResourceExtension instead of the Color attached property.")]
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.RegisterAttached("Color", typeof(ModernColorType), typeof(ModernColors),
            new PropertyMetadata(ModernColorType.NonModern, OnColorPropertyChanged));

        [Obsolete("Use the ModernResourceExtension instead of the Color attached property.")]
        public static ModernColorType GetColor(DependencyObject obj)
        {
            return (ModernColorType)obj.GetValue(ColorProperty);
        }

        [Obsolete("Use the ModernResourceExtension instead of the Color attached property.")]
        public static void SetColor(DependencyObject obj, ModernColorType value)
        {
            obj.SetValue(ColorProperty, value);
        }

        /// <summary>
        /// Turns the new color type into the name of a ModernPalette color property. It then binds
        /// the object's own color property to that name, with the palette as the source.
        /// </summary>
        private static void OnColorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var oldType = (ModernColorType)args.OldValue;
            var newType = (ModernColorType)args.NewValue;

            // Setting IsFreezable to true runs ModernPalette's IsFreezable change callback for
            // this object. WPF raises that callback only when the value actually changes, so it
            // runs once per object.
            d.SetValue(ModernPalette.IsFreezableProperty, true);

            string path = null;
            // NonModern, and any value not listed, leaves path null, so no binding is made and any
            // binding set earlier stays in place. For example, changing Accent to NonModern keeps
            // the brush bound to AccentColor.
            switch (newType)
            {
                case ModernColorType.Accent:
                    path = "AccentColor";
                    break;
                case ModernColorType.Basic:
                    path = "BasicColor";
                    break;
                case ModernColorType.Strong:
                    path = "StrongColor";
                    break;
                case ModernColorType.Main:
                    path = "MainColor";
                    break;
                case ModernColorType.Marker:
                    path = "MarkerColor";
                    break;
                case ModernColorType.Validation:
                    path = "ValidationColor";
                    break;
                case ModernColorType.Alternative:
                    path = "AlternativeColor";
                    break;
            }

            if (path != null)
            {
                // The source is whatever Palette returns at this moment: the frozen palette if one
                // exists, otherwise the calling thread's own instance.
                BindingOperations.SetBinding(d, GetColorProperty(d), new Binding(path) { Source = ModernPalette.Palette });
            }
        }

        /// <summary>
        /// Picks the color dependency property of the two supported targets, SolidColorBrush and
        /// GradientStop. Any other object gives null.
        /// </summary>
        private static DependencyProperty GetColorProperty(DependencyObject freezable)
        {
            DependencyProperty result = null;
            if (freezable is SolidColorBrush)
            {
                result = SolidColorBrush.ColorProperty;
            }
            else if (freezable is GradientStop)
            {
                result = GradientStop.ColorProperty;
            }
            return result;
        }

        /// <summary>
        /// The same palette as the instance Palette property, but reachable without creating a
        /// ModernColors.
        /// </summary>
        [Obsolete("Use Palette instead of PaletteInstance.")]
        public static ModernPalette PaletteInstance
        {
            get { return ModernPalette.Palette; }
        }

        #endregion
    }
}
