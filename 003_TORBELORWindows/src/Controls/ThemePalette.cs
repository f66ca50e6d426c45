/*
 * Base of the theme palettes. It registers their colour, size and font family properties, whose
 * changes reach the palette's OnResourcePropertyChanged, and stores the palettes' resources, frozen,
 * under the InternalResourceKey that ThemeResourceExtension<T> looks up. Objects marked with a
 * palette's IsFreezable flag follow the palette's private IsFrozen flag, and are frozen with the
 * values they hold once the palette is frozen.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base class of the theme palettes.
    /// </summary>
    public abstract class ThemePalette : DependencyObject
    {
        /// <summary>
        /// Freezes the palette: from then on its Palette property returns this instance on every
        /// thread, and the objects marked with its IsFreezable flag are frozen.
        /// </summary>
        public void Freeze()
        {
            this.FreezeOverride();
        }

        internal abstract void FreezeOverride();

        /// <summary>
        /// Called whenever a property registered through RegisterColor, RegisterDouble or
        /// RegisterFontFamily changes on the palette.
        /// </summary>
        internal abstract void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e);

        /// <summary>
        /// Registers a Color property on <typeparamref name="T"/> whose default is the ARGB value
        /// <paramref name="value"/>, such as 0xFF25A0DA.
        /// </summary>
        internal static DependencyProperty RegisterColor<T>(string name, long value) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(Color), typeof(T), new PropertyMetadata(ColorFromLongValue(value), OnPaletteValueChanged));
        }

        internal static DependencyProperty RegisterDouble<T>(string name, double value) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(double), typeof(T), new PropertyMetadata(value, OnPaletteValueChanged));
        }

        internal static DependencyProperty RegisterFontFamily<T>(string name, string value) where T : ThemePalette
        {
            return DependencyProperty.Register(name, typeof(FontFamily), typeof(T), new PropertyMetadata(new FontFamily(value), OnPaletteValueChanged));
        }

        /// <summary>
        /// Stores <paramref name="value"/> in <paramref name="dictionary"/> under the key that
        /// ThemeResourceExtension&lt;T&gt; builds from <paramref name="key"/>; a brush is frozen first,
        /// so every thread can use it.
        /// </summary>
        internal static void FreezeAndSetResource(ResourceDictionary dictionary, object key, object value)
        {
            Freezable freezable = value as Freezable;
            if (freezable != null)
            {
                freezable.Freeze();
            }

            dictionary[new InternalResourceKey(key)] = value;
        }

        /// <summary>
        /// Handles a change of a palette's IsFreezable flag on <paramref name="d"/>: a marked object
        /// binds its <paramref name="isFrozenProperty"/> to the palette's, so OnIsFrozenChanged
        /// freezes it when the palette is frozen. An object marked after the freeze is left alone,
        /// because its colour is bound to the palette only after it is marked.
        /// </summary>
        internal static void OnIsFreezableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e, DependencyProperty isFrozenProperty, ThemePalette palette)
        {
            if (!(bool)e.NewValue)
            {
                BindingOperations.ClearBinding(d, isFrozenProperty);
            }
            else if (!(bool)palette.GetValue(isFrozenProperty))
            {
                BindingOperations.SetBinding(d, isFrozenProperty, new Binding { Path = new PropertyPath(isFrozenProperty), Source = palette });
            }
        }

        /// <summary>
        /// Freezes a Freezable whose IsFrozen flag turns true. Its bound values, such as a brush's
        /// colour bound to the palette, first become local values, since a bound object cannot be
        /// frozen. The palette itself is no Freezable and is left as it is.
        /// </summary>
        internal static void OnIsFrozenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Freezable freezable = d as Freezable;
            if (freezable == null || freezable.IsFrozen || !(bool)e.NewValue)
            {
                return;
            }

            List<DependencyProperty> bound = new List<DependencyProperty>();
            LocalValueEnumerator entries = d.GetLocalValueEnumerator();
            while (entries.MoveNext())
            {
                if (entries.Current.Value is BindingExpressionBase)
                {
                    bound.Add(entries.Current.Property);
                }
            }

            // Setting a one-way bound property replaces its binding with the value.
            foreach (DependencyProperty property in bound)
            {
                d.SetValue(property, d.GetValue(property));
            }

            if (freezable.CanFreeze)
            {
                freezable.Freeze();
            }
        }

        /// <summary>
        /// Returns <paramref name="color"/> with its alpha set to <paramref name="alpha"/>.
        /// </summary>
        internal static Color TransformAlpha(Color color, byte alpha)
        {
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }

        /// <summary>
        /// Returns the colour of an ARGB value such as 4278219462 (0xFF0072C6).
        /// </summary>
        internal static Color ColorFromLongValue(long value)
        {
            return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        private static void OnPaletteValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ThemePalette)d).OnResourcePropertyChanged(e);
        }
    }
}
