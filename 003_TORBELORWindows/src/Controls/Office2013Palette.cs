/*
 * Holds the eighteen theme colours as dependency properties on one palette instance and mirrors
 * each colour into a brush stored under an Office2013ResourceKey in a per-thread resource
 * dictionary. Callers reach the instance through Palette, which gives each thread its own lazily
 * created palette until FreezeOverride publishes one instance to every thread. When
 * OnResourcePropertyChanged is called for a colour property, it builds a new brush from the value
 * on Palette and hands it to the dictionary under that colour's key. The first read of the
 * dictionary fills it with brushes for all colours, and LoadPreset reassigns the whole set in one
 * call.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Sealed, with a private constructor, so instances come only from inside this class; it adds
    /// to ThemePalette only this colour set, its brush keys, the freeze wiring and the presets.
    /// </summary>
    public sealed class Office2013Palette : ThemePalette
    {
        #region Attached Properties
        /// <summary>
        /// Attached flag that can be set on any element; it defaults to false, and each change is
        /// passed to the base class together with this palette's private IsFrozen property and the
        /// current Palette instance.
        /// </summary>
        public static readonly DependencyProperty IsFreezableProperty = DependencyProperty.RegisterAttached(
            "IsFreezable",
            typeof(bool),
            typeof(Office2013Palette),
            new PropertyMetadata(false, OnIsFreezablePropertyChanged));

        /// <summary>
        /// Reading Palette here creates the calling thread's instance if none exists yet, so the
        /// base handler never receives a null palette.
        /// </summary>
        static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette.OnIsFreezableChanged(d, e, IsFrozenProperty, Palette);
        }

        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsFreezableProperty);
        }

        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IsFreezableProperty, value);
        }
        #endregion Attached Properties

        #region Internal Attached Properties
        /// <summary>
        /// Private attached flag that FreezeOverride sets to true on the palette itself; the change
        /// handler in its metadata is the base class's OnIsFrozenChanged, and the property reaches
        /// the base through OnIsFreezablePropertyChanged.
        /// </summary>
        static readonly DependencyProperty IsFrozenProperty = DependencyProperty.RegisterAttached(
            "IsFrozen",
            typeof(bool),
            typeof(Office2013Palette),
            new PropertyMetadata(false, ThemePalette.OnIsFrozenChanged));

        static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemePalette.OnIsFrozenChanged(d, e);
        }
        #endregion Internal Attached Properties

        #region Public Properties

        /// <summary>
        /// Shared by all threads; once FreezeOverride sets it, it takes precedence over every
        /// per-thread instance, and nothing in this class clears it again.
        /// </summary>
        static Office2013Palette frozenPalette;

        /// <summary>
        /// A DependencyObject may only be used from the thread that created it, so keeping one
        /// instance per thread lets each thread read and set its own palette until a palette is
        /// frozen.
        /// </summary>
        [ThreadStatic]
        static Office2013Palette palette;

        /// <summary>
        /// Returns the frozen palette if one exists, otherwise the calling thread's instance,
        /// creating it on the first call, so the result is never null. Example: thread A reads
        /// Palette and gets its own instance; after that instance is frozen, thread B reading
        /// Palette for the first time also gets A's instance instead of creating one.
        /// </summary>
        public static Office2013Palette Palette
        {
            get
            {
                if (frozenPalette != null)
                {
                    return frozenPalette;
                }

                if (palette == null)
                {
                    palette = new Office2013Palette();
                }

                return palette;
            }
        }

        /// <summary>
        /// Stores this instance as the frozen palette before raising IsFrozen on it. From then on
        /// Palette returns this object on every thread, including threads that already had their
        /// own instance; those keep it in their field, but Palette no longer returns it.
        /// </summary>
        internal override void FreezeOverride()
        {
            frozenPalette = this;
            this.SetValue(IsFrozenProperty, true);
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Private so that Palette is the only source of instances; each colour starts from the
        /// value given to RegisterColor.
        /// </summary>
        private Office2013Palette()
        {
        }
        #endregion Constructors

        #region Palette

        /// <summary>
        /// Each colour is registered through ThemePalette.RegisterColor with a long value as its
        /// default. The default branch of LoadPreset assigns exactly these values, so a fresh
        /// palette and one reset to White hold the same colours. Every colour has a matching brush
        /// key that OnResourcePropertyChanged and InitializeThemeDictionary keep in step.
        /// </summary>
        public static readonly DependencyProperty AccentColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "AccentColor",
            4278219462);

        /// <summary>
        /// Typed wrapper over GetValue and SetValue, like the other colour properties below;
        /// assigning the value the property already holds does not count as a change in the
        /// dependency property system.
        /// </summary>
        public Color AccentColor
        {
            get { return (Color)GetValue(AccentColorProperty); }
            set { SetValue(AccentColorProperty, value); }
        }

        /// <summary>
        /// Shares its default with AccentColor; only the DarkGray preset gives the two different
        /// values.
        /// </summary>
        public static readonly DependencyProperty AccentMainColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "AccentMainColor",
            4278219462);

        public Color AccentMainColor
        {
            get { return (Color)GetValue(AccentMainColorProperty); }
            set { SetValue(AccentMainColorProperty, value); }
        }

        public static readonly DependencyProperty BasicColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "BasicColor",
            4294835709);

        public Color BasicColor
        {
            get { return (Color)GetValue(BasicColorProperty); }
            set { SetValue(BasicColorProperty, value); }
        }

        public static readonly DependencyProperty StrongColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "StrongColor",
            4285953654);

        public Color StrongColor
        {
            get { return (Color)GetValue(StrongColorProperty); }
            set { SetValue(StrongColorProperty, value); }
        }

        public static readonly DependencyProperty MainColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "MainColor",
            4294967295);

        public Color MainColor
        {
            get { return (Color)GetValue(MainColorProperty); }
            set { SetValue(MainColorProperty, value); }
        }

        public static readonly DependencyProperty InvertedColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "InvertedColor",
            4278190080);

        public Color InvertedColor
        {
            get { return (Color)GetValue(InvertedColorProperty); }
            set { SetValue(InvertedColorProperty, value); }
        }

        public static readonly DependencyProperty ValidationColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "ValidationColor",
            4294901760);

        public Color ValidationColor
        {
            get { return (Color)GetValue(ValidationColorProperty); }
            set { SetValue(ValidationColorProperty, value); }
        }

        /// <summary>
        /// Holds the same value in every preset; LightGray also copies that value into
        /// LowLightColor.
        /// </summary>
        public static readonly DependencyProperty LowLightMainColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "LowLightMainColor",
            4294046193);

        public Color LowLightMainColor
        {
            get { return (Color)GetValue(LowLightMainColorProperty); }
            set { SetValue(LowLightMainColorProperty, value); }
        }

        /// <summary>
        /// Its default equals MainColor's, and each of the three presets gives it a different
        /// value.
        /// </summary>
        public static readonly DependencyProperty LowLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "LowLightColor",
            4294967295);

        public Color LowLightColor
        {
            get { return (Color)GetValue(LowLightColorProperty); }
            set { SetValue(LowLightColorProperty, value); }
        }

        /// <summary>
        /// Shares its default with LowLightColor and MainColor; like LowLightColor, it gets a
        /// different value in each preset.
        /// </summary>
        public static readonly DependencyProperty LowDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "LowDarkColor",
            4294967295);

        public Color LowDarkColor
        {
            get { return (Color)GetValue(LowDarkColorProperty); }
            set { SetValue(LowDarkColorProperty, value); }
        }

        public static readonly DependencyProperty MediumLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "MediumLightColor",
            4292993505);

        public Color MediumLightColor
        {
            get { return (Color)GetValue(MediumLightColorProperty); }
            set { SetValue(MediumLightColorProperty, value); }
        }

        public static readonly DependencyProperty MediumDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "MediumDarkColor",
            4291217094);

        public Color MediumDarkColor
        {
            get { return (Color)GetValue(MediumDarkColorProperty); }
            set { SetValue(MediumDarkColorProperty, value); }
        }

        /// <summary>
        /// Gets a different value in each preset: DarkGray gives it HighDarkColor's value,
        /// LightGray gives it MediumDarkColor's value, and White keeps the default.
        /// </summary>
        public static readonly DependencyProperty HighLightColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "HighLightColor",
            4292138196);

        public Color HighLightColor
        {
            get { return (Color)GetValue(HighLightColorProperty); }
            set { SetValue(HighLightColorProperty, value); }
        }

        public static readonly DependencyProperty HighDarkColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "HighDarkColor",
            4289440683);

        public Color HighDarkColor
        {
            get { return (Color)GetValue(HighDarkColorProperty); }
            set { SetValue(HighDarkColorProperty, value); }
        }

        /// <summary>
        /// Only DarkGray moves the two plain effect colours off their defaults: EffectLowColor
        /// takes the AccentMainColor value and EffectHighColor takes the EffectAccentHighColor
        /// value.
        /// </summary>
        public static readonly DependencyProperty EffectLowColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "EffectLowColor",
            872415231);

        public Color EffectLowColor
        {
            get { return (Color)GetValue(EffectLowColorProperty); }
            set { SetValue(EffectLowColorProperty, value); }
        }

        public static readonly DependencyProperty EffectHighColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "EffectHighColor",
            855638016);

        public Color EffectHighColor
        {
            get { return (Color)GetValue(EffectHighColorProperty); }
            set { SetValue(EffectHighColorProperty, value); }
        }

        /// <summary>
        /// Holds the same value in every preset, as does EffectAccentHighColor.
        /// </summary>
        public static readonly DependencyProperty EffectAccentLowColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "EffectAccentLowColor",
            855667398);

        public Color EffectAccentLowColor
        {
            get { return (Color)GetValue(EffectAccentLowColorProperty); }
            set { SetValue(EffectAccentLowColorProperty, value); }
        }

        public static readonly DependencyProperty EffectAccentHighColorProperty = ThemePalette.RegisterColor<Office2013Palette>(
            "EffectAccentHighColor",
            2147513030);

        public Color EffectAccentHighColor
        {
            get { return (Color)GetValue(EffectAccentHighColorProperty); }
            set { SetValue(EffectAccentHighColorProperty, value); }
        }
        #endregion Palette

        #region Presets

        /// <summary>
        /// One brush dictionary per thread, created on the first read; its brushes come from
        /// whichever palette Palette returns on that thread, so after a freeze any new dictionary
        /// is built from the frozen palette.
        /// </summary>
        [ThreadStatic]
        static ResourceDictionary resourceDictionary;

        /// <summary>
        /// Assigns the field before calling InitializeThemeDictionary, because that method reads
        /// this property again for every brush. With the order reversed, the field would still be
        /// null during those reads, and each read would start another initialisation, recursing
        /// without end.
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

        /// <summary>
        /// Maps a changed colour property to its brush key and passes a new SolidColorBrush to
        /// FreezeAndSetResource; the colour is read from Palette, not from this instance.
        /// Properties outside the list are ignored. If the thread's dictionary does not exist yet,
        /// the first ResourceDictionary read builds it with every brush, and the matching entry is
        /// then set once more. Example: changing StrongColor on a thread whose dictionary already
        /// exists touches only the StrongBrush entry, and the other seventeen brushes stay as they
        /// were.
        /// </summary>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == AccentColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.AccentBrush,
                    new SolidColorBrush(Palette.AccentColor));
            }
            else if (e.Property == AccentMainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.AccentMainBrush,
                    new SolidColorBrush(Palette.AccentMainColor));
            }
            else if (e.Property == BasicColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.BasicBrush,
                    new SolidColorBrush(Palette.BasicColor));
            }
            else if (e.Property == StrongColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.StrongBrush,
                    new SolidColorBrush(Palette.StrongColor));
            }
            else if (e.Property == MainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.MainBrush,
                    new SolidColorBrush(Palette.MainColor));
            }
            else if (e.Property == InvertedColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.InvertedBrush,
                    new SolidColorBrush(Palette.InvertedColor));
            }
            else if (e.Property == ValidationColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.ValidationBrush,
                    new SolidColorBrush(Palette.ValidationColor));
            }
            else if (e.Property == LowLightMainColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.LowLightMainBrush,
                    new SolidColorBrush(Palette.LowLightMainColor));
            }
            else if (e.Property == LowLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.LowLightBrush,
                    new SolidColorBrush(Palette.LowLightColor));
            }
            else if (e.Property == LowDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.LowDarkBrush,
                    new SolidColorBrush(Palette.LowDarkColor));
            }
            else if (e.Property == MediumLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.MediumLightBrush,
                    new SolidColorBrush(Palette.MediumLightColor));
            }
            else if (e.Property == MediumDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.MediumDarkBrush,
                    new SolidColorBrush(Palette.MediumDarkColor));
            }
            else if (e.Property == HighLightColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.HighLightBrush,
                    new SolidColorBrush(Palette.HighLightColor));
            }
            else if (e.Property == HighDarkColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.HighDarkBrush,
                    new SolidColorBrush(Palette.HighDarkColor));
            }
            else if (e.Property == EffectLowColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.EffectLowBrush,
                    new SolidColorBrush(Palette.EffectLowColor));
            }
            else if (e.Property == EffectHighColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.EffectHighBrush,
                    new SolidColorBrush(Palette.EffectHighColor));
            }
            else if (e.Property == EffectAccentLowColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.EffectAccentLowBrush,
                    new SolidColorBrush(Palette.EffectAccentLowColor));
            }
            else if (e.Property == EffectAccentHighColorProperty)
            {
                ThemePalette.FreezeAndSetResource(
                    ResourceDictionary,
                    Office2013ResourceKey.EffectAccentHighBrush,
                    new SolidColorBrush(Palette.EffectAccentHighColor));
            }
        }

        /// <summary>
        /// Creates one brush per colour, using the same key for each colour as
        /// OnResourcePropertyChanged, so a newly built dictionary matches what incremental updates
        /// would produce. Only the ResourceDictionary getter calls it, right after assigning the
        /// field. A colour added to the palette needs an entry both here and in
        /// OnResourcePropertyChanged; otherwise its brush is missing from new dictionaries or never
        /// follows changes.
        /// </summary>
        static void InitializeThemeDictionary()
        {
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.AccentBrush,
                new SolidColorBrush(Palette.AccentColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.AccentMainBrush,
                new SolidColorBrush(Palette.AccentMainColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.BasicBrush,
                new SolidColorBrush(Palette.BasicColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.StrongBrush,
                new SolidColorBrush(Palette.StrongColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.MainBrush,
                new SolidColorBrush(Palette.MainColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.InvertedBrush,
                new SolidColorBrush(Palette.InvertedColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.ValidationBrush,
                new SolidColorBrush(Palette.ValidationColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.LowLightMainBrush,
                new SolidColorBrush(Palette.LowLightMainColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.LowLightBrush,
                new SolidColorBrush(Palette.LowLightColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.LowDarkBrush,
                new SolidColorBrush(Palette.LowDarkColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.MediumLightBrush,
                new SolidColorBrush(Palette.MediumLightColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.MediumDarkBrush,
                new SolidColorBrush(Palette.MediumDarkColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.HighLightBrush,
                new SolidColorBrush(Palette.HighLightColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.HighDarkBrush,
                new SolidColorBrush(Palette.HighDarkColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.EffectLowBrush,
                new SolidColorBrush(Palette.EffectLowColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.EffectHighBrush,
                new SolidColorBrush(Palette.EffectHighColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.EffectAccentLowBrush,
                new SolidColorBrush(Palette.EffectAccentLowColor));
            ThemePalette.FreezeAndSetResource(
                ResourceDictionary,
                Office2013ResourceKey.EffectAccentHighBrush,
                new SolidColorBrush(Palette.EffectAccentHighColor));
        }

        /// <summary>
        /// Determines the variation of colors you want.
        /// </summary>
        public enum ColorVariation
        {
            /// <summary>
            /// A dark gray color preset.
            /// </summary>
            DarkGray,

            /// <summary>
            /// A light gray color preset.
            /// </summary>
            LightGray,

            /// <summary>
            /// A white color preset.
            /// </summary>
            White
        }

        /// <summary>
        /// Assigns all eighteen colours on the current Palette one property at a time, so each
        /// changed value takes the same path as a direct assignment, and values equal to the
        /// current ones raise no change. DarkGray and LightGray set their own mix. White and any
        /// value outside the enum fall to the default branch, which restores exactly the registered
        /// defaults. Example: LoadPreset(ColorVariation.DarkGray) followed by
        /// LoadPreset(ColorVariation.White) returns every colour to its state on a new palette.
        /// </summary>
        public static void LoadPreset(ColorVariation preset)
        {
            switch (preset)
            {
                // The only preset where AccentColor and AccentMainColor differ; it also gives
                // HighLightColor the HighDarkColor value and moves EffectLowColor and
                // EffectHighColor off their defaults.
                case ColorVariation.DarkGray:
                    // Accent Colors
                    Palette.AccentColor = ColorFromLongValue(4282664004);
                    Palette.AccentMainColor = ColorFromLongValue(4278219462);

                    // Other Colors
                    Palette.BasicColor = ColorFromLongValue(4294835709);
                    Palette.StrongColor = ColorFromLongValue(4285953654);
                    Palette.MainColor = ColorFromLongValue(4294967295);
                    Palette.InvertedColor = ColorFromLongValue(4278190080);
                    Palette.ValidationColor = ColorFromLongValue(4294901760);
                    Palette.LowLightMainColor = ColorFromLongValue(4294046193);

                    // Light Colors
                    Palette.LowLightColor = ColorFromLongValue(4293256677);
                    Palette.LowDarkColor = ColorFromLongValue(4294177779);
                    Palette.MediumLightColor = ColorFromLongValue(4292993505);
                    Palette.MediumDarkColor = ColorFromLongValue(4291217094);
                    Palette.HighLightColor = ColorFromLongValue(4289440683);
                    Palette.HighDarkColor = ColorFromLongValue(4289440683);

                    // Effect Colors
                    Palette.EffectLowColor = ColorFromLongValue(4278219462);
                    Palette.EffectHighColor = ColorFromLongValue(2147513030);

                    Palette.EffectAccentLowColor = ColorFromLongValue(855667398);
                    Palette.EffectAccentHighColor = ColorFromLongValue(2147513030);
                    break;
                // Differs from the defaults only in LowLightColor, which gets the
                // LowLightMainColor value, in LowDarkColor, and in HighLightColor, which gets the
                // MediumDarkColor value.
                case ColorVariation.LightGray:
                    // Accent Colors
                    Palette.AccentColor = ColorFromLongValue(4278219462);
                    Palette.AccentMainColor = ColorFromLongValue(4278219462);

                    // Other Colors
                    Palette.BasicColor = ColorFromLongValue(4294835709);
                    Palette.StrongColor = ColorFromLongValue(4285953654);
                    Palette.MainColor = ColorFromLongValue(4294967295);
                    Palette.InvertedColor = ColorFromLongValue(4278190080);
                    Palette.ValidationColor = ColorFromLongValue(4294901760);
                    Palette.LowLightMainColor = ColorFromLongValue(4294046193);

                    // Light Colors
                    Palette.LowLightColor = ColorFromLongValue(4294046193);
                    Palette.LowDarkColor = ColorFromLongValue(4294638330);
                    Palette.MediumLightColor = ColorFromLongValue(4292993505);
                    Palette.MediumDarkColor = ColorFromLongValue(4291217094);
                    Palette.HighLightColor = ColorFromLongValue(4291217094);
                    Palette.HighDarkColor = ColorFromLongValue(4289440683);

                    // Effect Colors
                    Palette.EffectLowColor = ColorFromLongValue(872415231);
                    Palette.EffectHighColor = ColorFromLongValue(855638016);

                    Palette.EffectAccentLowColor = ColorFromLongValue(855667398);
                    Palette.EffectAccentHighColor = ColorFromLongValue(2147513030);
                    break;
                // Covers White and any undefined enum value; every value here equals the default
                // registered for the same colour, so this branch also works as a reset.
                default:
                    // Accent Colors
                    Palette.AccentColor = ColorFromLongValue(4278219462);
                    Palette.AccentMainColor = ColorFromLongValue(4278219462);

                    // Other Colors
                    Palette.BasicColor = ColorFromLongValue(4294835709);
                    Palette.StrongColor = ColorFromLongValue(4285953654);
                    Palette.MainColor = ColorFromLongValue(4294967295);
                    Palette.InvertedColor = ColorFromLongValue(4278190080);
                    Palette.ValidationColor = ColorFromLongValue(4294901760);
                    Palette.LowLightMainColor = ColorFromLongValue(4294046193);

                    // Light Colors
                    Palette.LowLightColor = ColorFromLongValue(4294967295);
                    Palette.LowDarkColor = ColorFromLongValue(4294967295);
                    Palette.MediumLightColor = ColorFromLongValue(4292993505);
                    Palette.MediumDarkColor = ColorFromLongValue(4291217094);
                    Palette.HighLightColor = ColorFromLongValue(4292138196);
                    Palette.HighDarkColor = ColorFromLongValue(4289440683);

                    // Effect Colors
                    Palette.EffectLowColor = ColorFromLongValue(872415231);
                    Palette.EffectHighColor = ColorFromLongValue(855638016);

                    Palette.EffectAccentLowColor = ColorFromLongValue(855667398);
                    Palette.EffectAccentHighColor = ColorFromLongValue(2147513030);
                    break;
            }
        }
        #endregion Presets
    }
}
