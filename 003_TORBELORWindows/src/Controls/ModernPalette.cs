/*
 * Holds the modern theme's eight colors as dependency properties. It also keeps a resource
 * dictionary with one SolidColorBrush per color, keyed by ModernResourceKey values. Palette
 * returns the frozen palette once one exists, otherwise a lazily created instance for the calling
 * thread. The dictionary is also per thread and is filled from Palette the first time it is read.
 * When a color property changes, OnResourcePropertyChanged replaces just that color's brush. The
 * IsFreezable attached flag passes objects, together with this palette, to the base-class freezing
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModernPalette : ThemePalette
    {
        /// <summary>
        /// One instance per thread, because WPF dependency objects belong to the thread that
        /// created them. Each thread that reads Palette gets its own copy until a palette is
        /// frozen.
        /// </summary>
        [ThreadStatic]
        static ModernPalette palette;

        /// <summary>
        /// Per thread, like the palette field. Each thread therefore fills and updates its own
        /// brush dictionary.
        /// </summary>
        [ThreadStatic]
        static ResourceDictionary resourceDictionary;

        /// <summary>
        /// The frozen palette takes priority over every thread's own instance. Once FreezeOverride
        /// has run on any thread, all threads get that one object.
        /// </summary>
        public static ModernPalette Palette
        {
            get
            {
                if (frozenPalette != null)
                    return frozenPalette;

                // Created lazily on the first read from each thread. The constructor is private,
                // so this is the only place an instance comes from.
                if (palette == null)
                    palette = new ModernPalette();
                return palette;
            }
        }

        private ModernPalette()
        { }

        #region IsFreezable property

        /// <summary>
        /// Attached flag, false by default. Its change callback passes the object, the private
        /// IsFrozenProperty and the current Palette to the base-class OnIsFreezableChanged.
        /// </summary>
        public static readonly DependencyProperty IsFreezableProperty =
            DependencyProperty.RegisterAttached("IsFreezable", typeof(Boolean), typeof(ModernPalette),
                new PropertyMetadata(false,OnIsFreezablePropertyChanged));

        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFreezableChanged(d, e, IsFrozenProperty, ModernPalette.Palette);
        }

        /// <summary>
        /// Private attached flag that FreezeOverride sets on the palette itself. Its change
        /// callback forwards to the base-class OnIsFrozenChanged.
        /// </summary>
        private static readonly DependencyProperty IsFrozenProperty =
            DependencyProperty.RegisterAttached("IsFrozen", typeof(Boolean), typeof(ModernPalette),
                new PropertyMetadata(false, OnIsFrozenPropertyChanged));
        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFrozenChanged(d, e);
        }

        /// <summary>
        /// Reads and writes the attached IsFreezable flag on any dependency object. ModernColors
        /// sets the same flag directly whenever its Color property changes.
        /// </summary>
        [Obsolete("For XAML resources merge the ModernResources resource dictionary in your styles and set ModernResourceExtension for color value. This techique does not require the resources to be frozen in multithreaded environment.")]
        public static Boolean GetIsFreezable(DependencyObject dependencyObject)
        {
            return (Boolean)dependencyObject.GetValue(IsFreezableProperty);
        }

        [Obsolete("For XAML resources merge the ModernResources resource dictionary in your styles and set ModernResourceExtension for color value. This techique does not require the resources to be frozen in multithreaded environment.")]
        public static void SetIsFreezable(DependencyObject dependencyObject, Boolean value)
        {
            dependencyObject.SetValue(IsFreezableProperty, value);
        }
        #endregion

        #region basic colors

        /// <summary>
        /// Shared by all threads, unlike the palette field. It stays null until FreezeOverride
        /// runs, after which Palette returns it everywhere.
        /// </summary>
        static ModernPalette frozenPalette = null;

        /// <summary>
        /// Stores this instance as the frozen palette before raising IsFrozen. Any code reached
        /// through that change then already sees Palette return this object.
        /// </summary>
        internal override void FreezeOverride()
        {
            frozenPalette = this;
            this.SetValue(IsFrozenProperty, true);
        }

        /// <summary>
        /// Each color is a dependency property registered through the base-class RegisterColor
        /// helper with a fixed default. All eight colors follow the same pattern, and each has a
        /// matching brush key in ModernResourceKey.
        /// </summary>
        public static readonly DependencyProperty AccentColorProperty =
            RegisterColor<ModernPalette>("AccentColor", 0xFF3399FF);

        public Color AccentColor
        {
            get { return (Color)GetValue(AccentColorProperty); }
            set { SetValue(AccentColorProperty, value); }
        }

        public static readonly DependencyProperty BasicColorProperty =
            RegisterColor<ModernPalette>("BasicColor", 0xFF3F3F46);

        public Color BasicColor
        {
            get { return (Color)GetValue(BasicColorProperty); }
            set { SetValue(BasicColorProperty, value); }
        }

        public static readonly DependencyProperty StrongColorProperty =
            RegisterColor<ModernPalette>("StrongColor", 0xFF999999);

        public Color StrongColor
        {
            get { return (Color)GetValue(StrongColorProperty); }
            set { SetValue(StrongColorProperty, value); }
        }

        public static readonly DependencyProperty MainColorProperty =
            RegisterColor<ModernPalette>("MainColor", 0xFF2D2D30);

        public Color MainColor
        {
            get { return (Color)GetValue(MainColorProperty); }
            set { SetValue(MainColorProperty, value); }
        }

        public static readonly DependencyProperty MarkerColorProperty =
            RegisterColor<ModernPalette>("MarkerColor", 0xFFF1F1F1);

        public Color MarkerColor
        {
            get { return (Color)GetValue(MarkerColorProperty); }
            set { SetValue(MarkerColorProperty, value); }
        }

        public static readonly DependencyProperty AlternativeColorProperty =
            RegisterColor<ModernPalette>("AlternativeColor", 0xFF252526);

        public Color AlternativeColor
        {
            get { return (Color)GetValue(AlternativeColorProperty); }
            set { SetValue(AlternativeColorProperty, value); }
        }

        /// <summary>
        /// ModernColors has no color type that maps to this color. It can only be reached through
        /// this property or its SelectionForegroundBrush resource.
        /// </summary>
        public static readonly DependencyProperty SelectionForegroundColorProperty =
            RegisterColor<ModernPalette>("SelectionForegroundColor", 0xFFFFFFFF);

        public Color SelectionForegroundColor
        {
            get { return (Color)GetValue(SelectionForegroundColorProperty); }
            set { SetValue(SelectionForegroundColorProperty, value); }
        }

        public static readonly DependencyProperty ValidationColorProperty =
            RegisterColor<ModernPalette>("ValidationColor", 0xFFDE3914);

        public Color ValidationColor
        {
            get { return (Color)GetValue(ValidationColorProperty); }
            set { SetValue(ValidationColorProperty, value); }
        }
        #endregion

        #region resources
        /// <summary>
        /// Created empty, then filled on the first read on each thread. The field is assigned
        /// before InitializeThemeDictionary runs, which matters because that method reads
        /// ResourceDictionary again for every brush. If the assignment came after the call, each
        /// read would find null and recurse without end.
        /// </summary>
        internal static ResourceDictionary ResourceDictionary
        {
            get
            {
                if (resourceDictionary == null)
                {
                    resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }
                return resourceDictionary;
            }
        }
        #endregion

        #region Impl

        /// <summary>
        /// Rebuilds only the brush for the color that changed. A new SolidColorBrush replaces the
        /// entry under the same key instead of the stored brush being edited. For example, setting
        /// AccentColor puts a new brush under AccentBrush, and the other seven entries stay as they
        /// were. Changes to any other property match no branch and change nothing. The color is
        /// read from Palette, not from this instance.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == AccentColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.AccentBrush,
                    new SolidColorBrush(Palette.AccentColor));
            }
            else if (e.Property == BasicColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.BasicBrush,
                    new SolidColorBrush(Palette.BasicColor));
            }
            else if (e.Property == StrongColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.StrongBrush,
                    new SolidColorBrush(Palette.StrongColor));
            }
            else if (e.Property == MainColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.MainBrush,
                    new SolidColorBrush(Palette.MainColor));
            }
            else if (e.Property == MarkerColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.MarkerBrush,
                    new SolidColorBrush(Palette.MarkerColor));
            }
            else if (e.Property == AlternativeColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.AlternativeBrush,
                    new SolidColorBrush(Palette.AlternativeColor));
            }
            else if (e.Property == SelectionForegroundColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.SelectionForegroundBrush,
                    new SolidColorBrush(Palette.SelectionForegroundColor));
            }
            else if (e.Property == ValidationColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, ModernResourceKey.ValidationBrush,
                    new SolidColorBrush(Palette.ValidationColor));
            }
        }

        /// <summary>
        /// Fills all eight brush entries from the current Palette colors. A dictionary first read
        /// on a thread therefore starts with that palette's values, or with the frozen palette's
        /// values if one exists.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.AccentBrush,
                new SolidColorBrush(Palette.AccentColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.BasicBrush,
                new SolidColorBrush(Palette.BasicColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.StrongBrush,
                new SolidColorBrush(Palette.StrongColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.MainBrush,
                new SolidColorBrush(Palette.MainColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.MarkerBrush,
                new SolidColorBrush(Palette.MarkerColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.AlternativeBrush,
                new SolidColorBrush(Palette.AlternativeColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.SelectionForegroundBrush,
                new SolidColorBrush(Palette.SelectionForegroundColor));
            FreezeAndSetResource(ResourceDictionary, ModernResourceKey.ValidationBrush,
                new SolidColorBrush(Palette.ValidationColor));
        }
        #endregion
    }
}
