/*
 * Holds the Windows 8 Touch theme's colors, font sizes and font families as dependency properties,
 * and keeps a resource dictionary of brushes and values built from them in step. Palette hands out
 * a lazily created instance per thread until FreezeOverride stores an instance in a static field;
 * from then on every thread gets that one. ResourceDictionary is also per thread and is filled in
 * full by InitializeThemeDictionary on first access. After that, the OnResourcePropertyChanged
 * override rewrites only the entries derived from the property that changed. The attached
 * IsFreezable property forwards its changes to the ThemePalette base together with this class's
 * IsFrozenProperty and Palette.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Provides the Windows 8 Touch color palette. It is not recommended to change Windows 8 Touch color values.
    /// </summary>
    public sealed class Windows8TouchPalette : ThemePalette
    {
        #region [Public properties]

        /// <summary>
        /// Gets the instance of the Windows 8 Touch palette.
        /// </summary>
        public static Windows8TouchPalette Palette
        {
            // The frozen instance takes priority on every thread. Without one, each thread lazily
            // builds its own palette, because the backing field is ThreadStatic and starts as null
            // on each new thread. Two threads that read Palette before any freeze therefore get
            // different objects, and setting a value on one does not change the other.
            get
            {
                if (frozenPalette != null)
                {
                    return frozenPalette;
                }
                if (palette == null)
                {
                    palette = new Windows8TouchPalette();
                }
                return palette;
            }
        }

        #endregion

        #region [Private fields]

        #region [Static]

        /// <summary>
        /// Not ThreadStatic, so once FreezeOverride assigns it, all threads share it. Nothing shown
        /// here resets it to null.
        /// </summary>
        private static Windows8TouchPalette frozenPalette;
        /// <summary>
        /// A separate instance per thread, because a dependency object belongs to the thread that
        /// created it. ThreadStatic fields take no initializer, so the null check in Palette
        /// creates the instance.
        /// </summary>
        [ThreadStatic]
        private static Windows8TouchPalette palette;
        /// <summary>
        /// A per-thread dictionary. It stays per thread even after the palette is frozen, so each
        /// thread builds its own entries from whatever Palette returns on that thread.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary resourceDictionary;

        #endregion

        #region Static DependencyProperty registrations

        /// <summary>
        /// Attached to an arbitrary object. Changes go to OnIsFreezablePropertyChanged, which
        /// passes the private IsFrozenProperty and the current Palette to the base
        /// OnIsFreezableChanged.
        /// </summary>
        [Obsolete("For XAML resources merge the Windows8TouchResources resource dictionary in your styles and set Windows8TouchResourceExtension for color value. This approach does not require the resources to be frozen for multithreaded application.")]
        public static readonly DependencyProperty IsFreezableProperty =
            DependencyProperty.RegisterAttached("IsFreezable", typeof(bool), typeof(Windows8TouchPalette),
            new PropertyMetadata(false, new PropertyChangedCallback(OnIsFreezablePropertyChanged)));

        /// <summary>
        /// Private marker set to true by FreezeOverride. Its metadata wires the base
        /// OnIsFrozenChanged directly as the change callback.
        /// </summary>
        private static readonly DependencyProperty IsFrozenProperty =
            DependencyProperty.RegisterAttached("IsFrozen", typeof(bool), typeof(Windows8TouchPalette), 
            new PropertyMetadata(false, new PropertyChangedCallback(OnIsFrozenChanged)));

        /// <summary>
        /// Each color is registered through the base RegisterColor with a literal uint default. The
        /// matching CLR properties below read and write these registrations.
        /// </summary>
        public static readonly DependencyProperty AccentColorProperty = RegisterColor<Windows8TouchPalette>("AccentColor", 0xFF26A0DA);
        public static readonly DependencyProperty MainColorProperty = RegisterColor<Windows8TouchPalette>("MainColor", 0xFFFFFFFF);
        public static readonly DependencyProperty EffectLowColorProperty = RegisterColor<Windows8TouchPalette>("EffectLowColor", 0xFFE1E1E1);
        public static readonly DependencyProperty EffectHighColorProperty = RegisterColor<Windows8TouchPalette>("EffectHighColor", 0xFFFFFFFF);
        public static readonly DependencyProperty ValidationColorProperty = RegisterColor<Windows8TouchPalette>("ValidationColor", 0xFFE23907);
        public static readonly DependencyProperty MainForegroundColorProperty = RegisterColor<Windows8TouchPalette>("MainForegroundColor", 0xFF000000);
        public static readonly DependencyProperty InvertedForegroundColorProperty = RegisterColor<Windows8TouchPalette>("InvertedForegroundColor", 0xFFFFFFFF);
        public static readonly DependencyProperty InvertedColorProperty = RegisterColor<Windows8TouchPalette>("InvertedColor", 0xFF000000);
        public static readonly DependencyProperty LowColorProperty = RegisterColor<Windows8TouchPalette>("LowColor", 0xFFE9E9E9);
        public static readonly DependencyProperty MediumColorProperty = RegisterColor<Windows8TouchPalette>("MediumColor", 0xFFCCCCCC);
        public static readonly DependencyProperty HighColorProperty = RegisterColor<Windows8TouchPalette>("HighColor", 0xFF767676);
        /// <summary>
        /// The font size defaults rise with the suffix: S 10, plain 12, L 15, XL 20 and XXL 24.
        /// </summary>
        public static readonly DependencyProperty FontSizeSProperty = RegisterDouble<Windows8TouchPalette>("FontSizeS", 10D);
        public static readonly DependencyProperty FontSizeProperty = RegisterDouble<Windows8TouchPalette>("FontSize", 12D);
        public static readonly DependencyProperty FontSizeLProperty = RegisterDouble<Windows8TouchPalette>("FontSizeL", 15D);
        public static readonly DependencyProperty FontSizeXLProperty = RegisterDouble<Windows8TouchPalette>("FontSizeXL", 20D);
        public static readonly DependencyProperty FontSizeXXLProperty = RegisterDouble<Windows8TouchPalette>("FontSizeXXL", 24D);
        /// <summary>
        /// The font families are registered from family name strings through the base
        /// RegisterFontFamily.
        /// </summary>
        public static readonly DependencyProperty FontFamilyLightProperty = RegisterFontFamily<Windows8TouchPalette>("FontFamilyLight", "Segoe UI Light");
        public static readonly DependencyProperty FontFamilyProperty = RegisterFontFamily<Windows8TouchPalette>("FontFamily", "Segoe UI");
        public static readonly DependencyProperty FontFamilyStrongProperty = RegisterFontFamily<Windows8TouchPalette>("FontFamilyStrong", "Segoe UI Semibold");

        #endregion

        #endregion

        #region [Static methods]

        /// <summary>
        /// Runs for any object whose IsFreezable value changes. It reads Palette at that moment, so
        /// the instance passed depends on the calling thread and on whether a palette is already
        /// frozen.
        /// </summary>
        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFreezableChanged(d, e, IsFrozenProperty, Palette);
        }

        /// <summary>
        /// Has the same shape as the IsFrozenProperty callback and passes straight through to the
        /// base OnIsFrozenChanged.
        /// </summary>
        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFrozenChanged(d, e);
        }

        [Obsolete("For XAML resources merge the Windows8TouchResources resource dictionary in your styles and set Windows8TouchResourceExtension for color value. This approach does not require the resources to be frozen for multithreaded application.")]
        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsFreezableProperty);
        }
        /// <summary>
        /// Setting true, or back to false, triggers OnIsFreezablePropertyChanged on the target
        /// object. Setting the value it already holds does not.
        /// </summary>
        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsFreezableProperty, value);
        }

        #endregion

        #region [Private constructors]

        /// <summary>
        /// Private, so instances come only from the Palette getter: one per thread.
        /// </summary>
        private Windows8TouchPalette()
        {
        }

        #endregion

        #region [Public methods]
        
        /// <summary>
        /// Freezes this palette resources.
        /// </summary>
        internal override void FreezeOverride()
        {
            // The static field is assigned before IsFrozenProperty is set. Any code run by that
            // SetValue, and any later Palette read on any thread, therefore already sees this
            // instance as the frozen one.
            frozenPalette = this;
            SetValue(IsFrozenProperty, true);
        }

        #endregion
        
        #region [Public properties]

        /// <summary>
        /// These CLR wrappers only cast and forward to GetValue and SetValue. Any reaction to a
        /// change comes from the dependency property machinery, not from these setters.
        /// </summary>
        public Color AccentColor
        {
            get
            {
                return (Color)GetValue(AccentColorProperty);
            }
            set
            {
                SetValue(AccentColorProperty, value);
            }
        }
        public Color MainColor
        {
            get
            {
                return (Color)GetValue(MainColorProperty);
            }
            set
            {
                SetValue(MainColorProperty, value);
            }
        }
        public Color EffectLowColor
        {
            get
            {
                return (Color)GetValue(EffectLowColorProperty);
            }
            set
            {
                SetValue(EffectLowColorProperty, value);
            }
        }
        public Color EffectHighColor
        {
            get
            {
                return (Color)GetValue(EffectHighColorProperty);
            }
            set
            {
                SetValue(EffectHighColorProperty, value);
            }
        }
        public Color ValidationColor
        {
            get
            {
                return (Color)GetValue(ValidationColorProperty);
            }
            set
            {
                SetValue(ValidationColorProperty, value);
            }
        }
        public Color MainForegroundColor
        {
            get
            {
                return (Color)GetValue(MainForegroundColorProperty);
            }
            set
            {
                SetValue(MainForegroundColorProperty, value);
            }
        }
        public Color InvertedForegroundColor
        {
            get
            {
                return (Color)GetValue(InvertedForegroundColorProperty);
            }
            set
            {
                SetValue(InvertedForegroundColorProperty, value);
            }
        }
        public Color InvertedColor
        {
            get
            {
                return (Color)GetValue(InvertedColorProperty);
            }
            set
            {
                SetValue(InvertedColorProperty, value);
            }
        }
        public Color LowColor
        {
            get
            {
                return (Color)GetValue(LowColorProperty);
            }
            set
            {
                SetValue(LowColorProperty, value);
            }
        }
        public Color MediumColor
        {
            get
            {
                return (Color)GetValue(MediumColorProperty);
            }
            set
            {
                SetValue(MediumColorProperty, value);
            }
        }
        public Color HighColor
        {
            get
            {
                return (Color)GetValue(HighColorProperty);
            }
            set
            {
                SetValue(HighColorProperty, value);
            }
        }
        public double FontSizeS
        {
            get
            {
                return (double)GetValue(FontSizeSProperty);
            }
            set
            {
                SetValue(FontSizeSProperty, value);
            }
        }
        public double FontSize
        {
            get
            {
                return (double)GetValue(FontSizeProperty);
            }
            set
            {
                SetValue(FontSizeProperty, value);
            }
        }
        public double FontSizeL
        {
            get
            {
                return (double)GetValue(FontSizeLProperty);
            }
            set
            {
                SetValue(FontSizeLProperty, value);
            }
        }
        public double FontSizeXL
        {
            get
            {
                return (double)GetValue(FontSizeXLProperty);
            }
            set
            {
                SetValue(FontSizeXLProperty, value);
            }
        }
        public double FontSizeXXL
        {
            get
            {
                return (double)GetValue(FontSizeXXLProperty);
            }
            set
            {
                SetValue(FontSizeXXLProperty, value);
            }
        }
        public FontFamily FontFamilyLight
        {
            get
            {
                return (FontFamily)GetValue(FontFamilyLightProperty);
            }
            set
            {
                SetValue(FontFamilyLightProperty, value);
            }
        }
        public FontFamily FontFamily
        {
            get
            {
                return (FontFamily)GetValue(FontFamilyProperty);
            }
            set
            {
                SetValue(FontFamilyProperty, value);
            }
        }
        public FontFamily FontFamilyStrong
        {
            get
            {
                return (FontFamily)GetValue(FontFamilyStrongProperty);
            }
            set
            {
                SetValue(FontFamilyStrongProperty, value);
            }
        }

        /// <summary>
        /// The Windows 8 Touch theme resource dictionary.
        /// </summary>
        internal new static ResourceDictionary ResourceDictionary
        {
            // The dictionary is created lazily on the first read on each thread.
            get
            {
                if (resourceDictionary == null)
                {
                    // The field is assigned before InitializeThemeDictionary runs. That method
                    // reads ResourceDictionary itself, so assigning afterwards would re-enter this
                    // getter and recurse without end.
                    resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }
                return resourceDictionary;
            }
        }

        #endregion

        #region [Overriden methods]

        /// <summary>
        /// Rewrites only the resource entries derived from the changed property. The new values are
        /// read through Palette rather than this instance. A property with no branch here, such as
        /// IsFrozenProperty, changes no entry. Every key set here must also be set in
        /// InitializeThemeDictionary, or it would be missing until its property first changes.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if(e.Property == AccentColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.AccentBrush, new SolidColorBrush(Palette.AccentColor));
                // AccentColor also drives three quality brushes. Their alpha arguments fall from
                // Poor (191) through Satisfactory (153) to Good (114), so all three are rebuilt
                // whenever the accent changes.
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualityPoorBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 191)));
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 153)));
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualityGoodBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 114)));
            }
            else if (e.Property == MainColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
                // TransparentMainBrush is MainColor passed through TransformAlpha with 66. It is
                // rebuilt together with MainBrush.
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.TransparentMainBrush, new SolidColorBrush(TransformAlpha(Palette.MainColor, 66)));
            }
            else if (e.Property == EffectLowColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.EffectLowBrush, new SolidColorBrush(Palette.EffectLowColor));
                // Each gradient uses both effect colors, so a change to either one rebuilds both
                // gradient brushes.
                UpdateMainAndInvertedGradients();
            }
            else if (e.Property == EffectHighColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.EffectHighBrush, new SolidColorBrush(Palette.EffectHighColor));
                UpdateMainAndInvertedGradients();
            }
            else if (e.Property == ValidationColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            }
            else if (e.Property == MainForegroundColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MainForegroundBrush, new SolidColorBrush(Palette.MainForegroundColor));
            }
            else if (e.Property == InvertedForegroundColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.InvertedForegroundBrush, new SolidColorBrush(Palette.InvertedForegroundColor));
            }
            else if (e.Property == InvertedColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.InvertedBrush, new SolidColorBrush(Palette.InvertedColor));
            }
            else if (e.Property == LowColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.LowBrush, new SolidColorBrush(Palette.LowColor));
            }
            else if (e.Property == MediumColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MediumBrush, new SolidColorBrush(Palette.MediumColor));
            }
            else if (e.Property == HighColorProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.HighBrush, new SolidColorBrush(Palette.HighColor));
            }
            else if (e.Property == FontSizeSProperty)
            {
                // Font sizes and families are stored as the raw double and FontFamily values, not
                // wrapped in brushes.
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeS, Palette.FontSizeS);
            }
            else if (e.Property == FontSizeProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSize, Palette.FontSize);
            }
            else if (e.Property == FontSizeLProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeL, Palette.FontSizeL);
            }
            else if (e.Property == FontSizeXLProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeXL, Palette.FontSizeXL);
            }
            else if (e.Property == FontSizeXXLProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeXXL, Palette.FontSizeXXL);
            }
            else if (e.Property == FontFamilyLightProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamilyLight, Palette.FontFamilyLight);
            }
            else if (e.Property == FontFamilyProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamily, Palette.FontFamily);
            }
            else if (e.Property == FontFamilyStrongProperty)
            {
                FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamilyStrong, Palette.FontFamilyStrong);
            }
        }

        #endregion

        #region [Private implementation]

        /// <summary>
        /// Builds two vertical linear gradients. StartPoint (0.5, 0) and EndPoint (0.5, 1) run top
        /// to bottom in the default relative coordinates. The main gradient goes from
        /// EffectHighColor to EffectLowColor, and the inverted one reverses them. Both are new
        /// brush objects stored under their keys each time, and both read the current colors
        /// through Palette.
        /// </summary>
        private static void UpdateMainAndInvertedGradients()
        {
            LinearGradientBrush mainGradientBrush = new LinearGradientBrush()
            {
                StartPoint = new Point(0.5, 0),
                EndPoint = new Point(0.5, 1)
            };
            // The first stop keeps the default offset of 0, so it sits at the top. The second is
            // placed at offset 1.0, the bottom.
            mainGradientBrush.GradientStops.Add(new GradientStop() { Color = Palette.EffectHighColor });
            mainGradientBrush.GradientStops.Add(new GradientStop() { Color = Palette.EffectLowColor, Offset = 1.0 });
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MainGradientBrush, mainGradientBrush);
            LinearGradientBrush invertedGradientBrush = new LinearGradientBrush()
            {
                StartPoint = new Point(0.5, 0),
                EndPoint = new Point(0.5, 1)
            };
            // The inverted brush swaps the two stop colors and keeps the same offsets.
            invertedGradientBrush.GradientStops.Add(new GradientStop() { Color = Palette.EffectLowColor });
            invertedGradientBrush.GradientStops.Add(new GradientStop() { Color = Palette.EffectHighColor, Offset = 1.0 });
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.InvertedGradientBrush, invertedGradientBrush);
        }

        /// <summary>
        /// Fills every key of the per-thread dictionary from the current Palette values. It runs
        /// once per thread, from the ResourceDictionary getter. Calling Palette here creates the
        /// thread's palette if it does not exist yet, or uses the frozen one.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.AccentBrush, new SolidColorBrush(Palette.AccentColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MainBrush, new SolidColorBrush(Palette.MainColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.EffectLowBrush, new SolidColorBrush(Palette.EffectLowColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.EffectHighBrush, new SolidColorBrush(Palette.EffectHighColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.ValidationBrush, new SolidColorBrush(Palette.ValidationColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MainForegroundBrush, new SolidColorBrush(Palette.MainForegroundColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.InvertedForegroundBrush, new SolidColorBrush(Palette.InvertedForegroundColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.InvertedBrush, new SolidColorBrush(Palette.InvertedColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.LowBrush, new SolidColorBrush(Palette.LowColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.MediumBrush, new SolidColorBrush(Palette.MediumColor));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.HighBrush, new SolidColorBrush(Palette.HighColor));
            // The alpha variants of the accent and main colors repeat the arguments in
            // OnResourcePropertyChanged. Both places must use the same numbers, or a later color
            // change would give different brushes from the initial ones.
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualityPoorBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 191)));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 153)));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.QualityGoodBrush, new SolidColorBrush(TransformAlpha(Palette.AccentColor, 114)));
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.TransparentMainBrush, new SolidColorBrush(TransformAlpha(Palette.MainColor, 66)));
            // The gradients are built through the same helper that the effect color changes use,
            // so the initial and the updated gradients match.
            UpdateMainAndInvertedGradients();
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeS, Palette.FontSizeS);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSize, Palette.FontSize);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeL, Palette.FontSizeL);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeXL, Palette.FontSizeXL);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontSizeXXL, Palette.FontSizeXXL);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamilyLight, Palette.FontFamilyLight);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamily, Palette.FontFamily);
            FreezeAndSetResource(ResourceDictionary, Windows8TouchResourceKey.FontFamilyStrong, Palette.FontFamilyStrong);
        }
        
        #endregion
    }
}
