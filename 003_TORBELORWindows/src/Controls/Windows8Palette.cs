/*
 * Keeps theme colours, font sizes and font families as dependency properties and mirrors them into
 * a resource dictionary keyed by Windows8ResourceKey, as brushes, doubles and font families.
 * Instances come only from the Palette property, which gives each thread its own lazily created
 * palette until one palette is frozen; from then on that frozen instance is returned on every
 * thread. The ResourceDictionary property builds a per-thread dictionary from Palette's current
 * values on first access. OnResourcePropertyChanged rewrites only the entries tied to the property
 * that changed. Freezing stores the instance in a static field shared by all threads and sets a
 * private attached IsFrozen flag.
 */
namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>The palette of a Windows 8 theme.</summary>
    public sealed class Windows8Palette : ThemePalette
    {
        /// <summary>The attached property that determines whether a
        /// dependency object can be frozen. This is a dependency property.</summary>
        public static readonly DependencyProperty IsFreezableProperty =
            DependencyProperty.RegisterAttached(
                "IsFreezable",
                typeof(bool),
                typeof(Windows8Palette),
                new PropertyMetadata(false, OnIsFreezablePropertyChanged));

        /// <summary>
        /// Private, so only this class can set it; FreezeOverride sets it to true on the palette
        /// itself, and its key is handed to the base OnIsFreezableChanged for the objects marked
        /// with IsFreezable.
        /// </summary>
        private static readonly DependencyProperty IsFrozenProperty =
            DependencyProperty.RegisterAttached(
                "IsFrozen",
                typeof(bool),
                typeof(Windows8Palette),
                new PropertyMetadata(false, OnIsFrozenChanged));

        /// <summary>
        /// Not thread-static, so once FreezeOverride sets it, every thread sees it and Palette
        /// returns it ahead of the per-thread instance; nothing in this class clears it again.
        /// </summary>
        private static Windows8Palette frozenPalette;

        /// <summary>
        /// Thread-static, so it starts null on every thread and is filled on that thread's first
        /// read of Palette; two threads reading before any freeze get two separate palettes.
        /// </summary>
        [ThreadStatic]
        private static Windows8Palette palette;

        /// <summary>
        /// Thread-static as well, so each thread builds and updates its own dictionary; an entry
        /// written by OnResourcePropertyChanged lands only in the dictionary of the thread that
        /// made the change.
        /// </summary>
        [ThreadStatic]
        private static ResourceDictionary resourceDictionary;

        /// <summary>Identifies the <see cref="AccentColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty AccentColorProperty =
            RegisterColor<Windows8Palette>("AccentColor", 0xFF25A0DA);

        /// <summary>Identifies the <see cref="BasicColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty BasicColorProperty =
            RegisterColor<Windows8Palette>("BasicColor", 0xFFD6D4D4);

        /// <summary>Identifies the <see cref="StrongColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty StrongColorProperty =
            RegisterColor<Windows8Palette>("StrongColor", 0xFF767676);

        /// <summary>Identifies the <see cref="MainColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty MainColorProperty =
            RegisterColor<Windows8Palette>("MainColor", 0xFFFFFFFF);

        /// <summary>Identifies the <see cref="MarkerColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty MarkerColorProperty =
            RegisterColor<Windows8Palette>("MarkerColor", 0xFF000000);

        /// <summary>Identifies the <see cref="ValidationColor"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty ValidationColorProperty =
            RegisterColor<Windows8Palette>("ValidationColor", 0xFFDE3914);

        /// <summary>Identifies the <see cref="FontSizeXS"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeXSProperty =
            RegisterDouble<Windows8Palette>("FontSizeXS", 10);

        /// <summary>Identifies the <see cref="FontSizeS"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeSProperty =
            RegisterDouble<Windows8Palette>("FontSizeS", 11);

        /// <summary>Identifies the <see cref="FontSize"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeProperty =
            RegisterDouble<Windows8Palette>("FontSize", 12);

        /// <summary>Identifies the <see cref="FontSizeL"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeLProperty =
            RegisterDouble<Windows8Palette>("FontSizeL", 14);

        /// <summary>Identifies the <see cref="FontSizeXL"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeXLProperty =
            RegisterDouble<Windows8Palette>("FontSizeXL", 16);

        /// <summary>Identifies the <see cref="FontSizeXXL"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeXXLProperty =
            RegisterDouble<Windows8Palette>("FontSizeXXL", 19);

        /// <summary>Identifies the <see cref="FontSizeXXXL"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontSizeXXXLProperty =
            RegisterDouble<Windows8Palette>("FontSizeXXXL", 24);

        /// <summary>Identifies the <see cref="FontFamilyLight"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontFamilyLightProperty =
            RegisterFontFamily<Windows8Palette>("FontFamilyLight", "Segoe UI Light");

        /// <summary>Identifies the <see cref="FontFamily"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontFamilyProperty =
            RegisterFontFamily<Windows8Palette>("FontFamily", "Segoe UI");

        /// <summary>Identifies the <see cref="FontFamilyStrong"/> dependency
        /// property. This is a dependency property.</summary>
        public static readonly DependencyProperty FontFamilyStrongProperty =
            RegisterFontFamily<Windows8Palette>("FontFamilyStrong", "Segoe UI Semibold");

        /// <summary>
        /// Private, so the only instances are the ones the Palette getter creates, one per thread.
        /// </summary>
        private Windows8Palette()
        {
        }

        /// <summary>Gets the current palette.</summary>
        /// <value>The frozen palette if there is one; otherwise the palette of
        /// the current thread.</value>
        public static Windows8Palette Palette
        {
            get
            {
                // A frozen palette wins on every thread, even a thread that already holds its own
                // palette with different values.
                if (frozenPalette != null)
                {
                    return frozenPalette;
                }

                // Example: the first read on a thread with nothing frozen creates a palette whose
                // properties hold the registered defaults, such as FontSize 12; later reads on
                // that thread return the same object.
                if (palette == null)
                {
                    palette = new Windows8Palette();
                }

                return palette;
            }
        }

        /// <summary>Gets or sets the accent color.</summary>
        /// <value>The accent color.</value>
        public Color AccentColor
        {
            // Each accessor pair reads and writes the dependency property registered above, so a
            // property that was never set returns the default given at registration.
            get { return (Color)GetValue(AccentColorProperty); }
            set { SetValue(AccentColorProperty, value); }
        }

        /// <summary>Gets or sets the basic color.</summary>
        /// <value>The basic color.</value>
        public Color BasicColor
        {
            get { return (Color)GetValue(BasicColorProperty); }
            set { SetValue(BasicColorProperty, value); }
        }

        /// <summary>Gets or sets the strong color.</summary>
        /// <value>The strong color.</value>
        public Color StrongColor
        {
            get { return (Color)GetValue(StrongColorProperty); }
            set { SetValue(StrongColorProperty, value); }
        }

        /// <summary>Gets or sets the main color.</summary>
        /// <value>The main color.</value>
        public Color MainColor
        {
            get { return (Color)GetValue(MainColorProperty); }
            set { SetValue(MainColorProperty, value); }
        }

        /// <summary>Gets or sets the marker color.</summary>
        /// <value>The marker color.</value>
        public Color MarkerColor
        {
            get { return (Color)GetValue(MarkerColorProperty); }
            set { SetValue(MarkerColorProperty, value); }
        }

        /// <summary>Gets or sets the validation color.</summary>
        /// <value>The validation color.</value>
        public Color ValidationColor
        {
            get { return (Color)GetValue(ValidationColorProperty); }
            set { SetValue(ValidationColorProperty, value); }
        }

        /// <summary>Gets or sets the size of the XS font.</summary>
        /// <value>The size of the XS font.</value>
        public double FontSizeXS
        {
            // The registered defaults rise from XS to XXXL as 10, 11, 12, 14, 16, 19 and 24;
            // nothing here keeps that order once values are set.
            get { return (double)GetValue(FontSizeXSProperty); }
            set { SetValue(FontSizeXSProperty, value); }
        }

        /// <summary>Gets or sets the size of the S font.</summary>
        /// <value>The size of the S font.</value>
        public double FontSizeS
        {
            get { return (double)GetValue(FontSizeSProperty); }
            set { SetValue(FontSizeSProperty, value); }
        }

        /// <summary>Gets or sets the size of the font.</summary>
        /// <value>The size of the font.</value>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>Gets or sets the size of the L font.</summary>
        /// <value>The size of the L font.</value>
        public double FontSizeL
        {
            get { return (double)GetValue(FontSizeLProperty); }
            set { SetValue(FontSizeLProperty, value); }
        }

        /// <summary>Gets or sets the size of the XL font.</summary>
        /// <value>The size of the XL font.</value>
        public double FontSizeXL
        {
            get { return (double)GetValue(FontSizeXLProperty); }
            set { SetValue(FontSizeXLProperty, value); }
        }

        /// <summary>Gets or sets the size of the XXL font.</summary>
        /// <value>The size of the XXL font.</value>
        public double FontSizeXXL
        {
            get { return (double)GetValue(FontSizeXXLProperty); }
            set { SetValue(FontSizeXXLProperty, value); }
        }

        /// <summary>Gets or sets the size of the XXXL font.</summary>
        /// <value>The size of the XXXL font.</value>
        public double FontSizeXXXL
        {
            get { return (double)GetValue(FontSizeXXXLProperty); }
            set { SetValue(FontSizeXXXLProperty, value); }
        }

        /// <summary>Gets or sets the light font family</summary>
        /// <value>The light font family.</value>
        public FontFamily FontFamilyLight
        {
            // The three family properties are registered with the names "Segoe UI Light", "Segoe
            // UI" and "Segoe UI Semibold" as defaults.
            get { return (FontFamily)GetValue(FontFamilyLightProperty); }
            set { SetValue(FontFamilyLightProperty, value); }
        }

        /// <summary>Gets or sets the font family.</summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>Gets or sets the strong font family.</summary>
        /// <value>The strong font family.</value>
        public FontFamily FontFamilyStrong
        {
            get { return (FontFamily)GetValue(FontFamilyStrongProperty); }
            set { SetValue(FontFamilyStrongProperty, value); }
        }

        internal static ResourceDictionary ResourceDictionary
        {
            get
            {
                // Null on the first read on each thread, because the field is thread-static.
                if (resourceDictionary == null)
                {
                    // The field must be assigned before InitializeThemeDictionary runs, because
                    // that method reads this property again; in the reverse order the nested read
                    // would find null and recurse without end.
                    resourceDictionary = new ResourceDictionary();
                    InitializeThemeDictionary();
                }

                return resourceDictionary;
            }
        }

        /// <summary>Freezes the object to make it unmodifiable.</summary>
        internal override void FreezeOverride()
        {
            // Set before the IsFrozen flag, so anything the SetValue below triggers already gets
            // this instance from Palette, on any thread.
            Windows8Palette.frozenPalette = this;
            SetValue(IsFrozenProperty, true);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever a property
        /// on the target object changes.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        internal override void OnResourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Values are read from Palette rather than from this instance or e.NewValue, so an
            // entry takes the current palette's value (the frozen one if there is one); a property
            // that matches no branch leaves the dictionary unchanged.
            if (e.Property == AccentColorProperty)
            {
                // A new brush replaces the entry instead of the old brush being changed; the
                // dictionary is the calling thread's, and is filled in full first if this is its
                // first access.
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.AccentBrush,
                    new SolidColorBrush(Palette.AccentColor));
            }
            else if (e.Property == BasicColorProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.BasicBrush,
                    new SolidColorBrush(Palette.BasicColor));
            }
            else if (e.Property == StrongColorProperty)
            {
                // StrongColor feeds four keys: StrongBrush and QualityPoorBrush get the colour as
                // it is, while QualitySatisfactoryBrush and QualityGoodBrush get it through
                // TransformAlpha with 191 and 127; these must stay in step with the same entries
                // in InitializeThemeDictionary.
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.StrongBrush,
                    new SolidColorBrush(Palette.StrongColor));

                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.QualityPoorBrush,
                    new SolidColorBrush(Palette.StrongColor));

                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.QualitySatisfactoryBrush,
                    new SolidColorBrush(TransformAlpha(Palette.StrongColor, 191)));

                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.QualityGoodBrush,
                    new SolidColorBrush(TransformAlpha(Palette.StrongColor, 127)));
            }
            else if (e.Property == MainColorProperty)
            {
                // MainColor feeds two keys: MainBrush gets the colour as it is, and
                // TransparentMainBrush gets it through TransformAlpha with 76.
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.MainBrush,
                    new SolidColorBrush(Palette.MainColor));

                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.TransparentMainBrush,
                    new SolidColorBrush(TransformAlpha(Palette.MainColor, 76)));
            }
            else if (e.Property == MarkerColorProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.MarkerBrush,
                    new SolidColorBrush(Palette.MarkerColor));
            }
            else if (e.Property == ValidationColorProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.ValidationBrush,
                    new SolidColorBrush(Palette.ValidationColor));
            }
            else if (e.Property == FontSizeXSProperty)
            {
                // Font sizes and families are stored as the raw double or FontFamily value, with
                // no brush around them.
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeXS,
                    Palette.FontSizeXS);
            }
            else if (e.Property == FontSizeSProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeS,
                    Palette.FontSizeS);
            }
            else if (e.Property == FontSizeProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSize,
                    Palette.FontSize);
            }
            else if (e.Property == FontSizeLProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeL,
                    Palette.FontSizeL);
            }
            else if (e.Property == FontSizeXLProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeXL,
                    Palette.FontSizeXL);
            }
            else if (e.Property == FontSizeXXLProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeXXL,
                    Palette.FontSizeXXL);
            }
            else if (e.Property == FontSizeXXXLProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontSizeXXXL,
                    Palette.FontSizeXXXL);
            }
            else if (e.Property == FontFamilyLightProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontFamilyLight,
                    Palette.FontFamilyLight);
            }
            else if (e.Property == FontFamilyProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontFamily,
                    Palette.FontFamily);
            }
            else if (e.Property == FontFamilyStrongProperty)
            {
                FreezeAndSetResource(
                    ResourceDictionary,
                    Windows8ResourceKey.FontFamilyStrong,
                    Palette.FontFamilyStrong);
            }
        }

        /// <summary>
        /// Called only from the ResourceDictionary getter, after the field is assigned. It writes
        /// every key that OnResourcePropertyChanged handles, using the same derivations, so a key
        /// added to one method has to be added to the other.
        /// </summary>
        private static void InitializeThemeDictionary()
        {
            // Returns the dictionary the getter has just assigned, not a new one, so all entries
            // go into that thread's dictionary.
            var dictionary = ResourceDictionary;
            // This can be the frozen palette, so a thread whose first dictionary access comes
            // after a freeze starts from the frozen values.
            var current = Palette;

            FreezeAndSetResource(dictionary, Windows8ResourceKey.AccentBrush, new SolidColorBrush(current.AccentColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.BasicBrush, new SolidColorBrush(current.BasicColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.StrongBrush, new SolidColorBrush(current.StrongColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.MainBrush, new SolidColorBrush(current.MainColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.MarkerBrush, new SolidColorBrush(current.MarkerColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.ValidationBrush, new SolidColorBrush(current.ValidationColor));

            // The derived brushes use the same alpha arguments as the change handler: 191 and 127
            // from StrongColor, 76 from MainColor.
            FreezeAndSetResource(dictionary, Windows8ResourceKey.QualityPoorBrush, new SolidColorBrush(current.StrongColor));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.QualitySatisfactoryBrush, new SolidColorBrush(TransformAlpha(current.StrongColor, 191)));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.QualityGoodBrush, new SolidColorBrush(TransformAlpha(current.StrongColor, 127)));
            FreezeAndSetResource(dictionary, Windows8ResourceKey.TransparentMainBrush, new SolidColorBrush(TransformAlpha(current.MainColor, 76)));

            // With no property set, FontSizeXS maps to 10 and FontSizeXXXL, below, to 24.
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeXS, current.FontSizeXS);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeS, current.FontSizeS);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSize, current.FontSize);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeL, current.FontSizeL);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeXL, current.FontSizeXL);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeXXL, current.FontSizeXXL);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontSizeXXXL, current.FontSizeXXXL);

            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontFamilyLight, current.FontFamilyLight);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontFamily, current.FontFamily);
            FreezeAndSetResource(dictionary, Windows8ResourceKey.FontFamilyStrong, current.FontFamilyStrong);
        }

        private static void OnIsFreezablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Passes the private IsFrozen key and the current palette (the frozen one, or else the
            // thread's own) to the base OnIsFreezableChanged along with the changed object.
            OnIsFreezableChanged(d, e, IsFrozenProperty, Palette);
        }

        private static void OnIsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnIsFrozenChanged(d, e);
        }

        /// <summary>
        /// Returns the value of the attached <see cref="IsFreezableProperty"/>
        /// on the specified <paramref name="dependencyObject"/>.
        /// </summary>
        /// <param name="dependencyObject">The object on which the value of the attached
        /// <see cref="IsFreezableProperty"/> shoud be returned.</param>
        /// <returns>The value of the attached <see cref="IsFreezableProperty"/>
        /// on the specified <paramref name="dependencyObject"/>.</returns>
        public static bool GetIsFreezable(DependencyObject dependencyObject)
        {
            // The result is false unless the property was set, since false is the registered
            // default; a null argument throws NullReferenceException on this instance call.
            return (bool)dependencyObject.GetValue(IsFreezableProperty);
        }

        /// <summary>
        /// Changes the value of the attached <see cref="IsFreezableProperty"/>
        /// on the specified <paramref name="dependencyObject"/>.
        /// </summary>
        /// <param name="dependencyObject">The object on which the value of the attached
        ///  <see cref="IsFreezableProperty"/> should be changed.</param>
        /// <param name="value">The new value.</param>
        public static void SetIsFreezable(DependencyObject dependencyObject, bool value)
        {
            // When the value actually changes, the dependency property system runs
            // OnIsFreezablePropertyChanged through the registered metadata.
            dependencyObject.SetValue(IsFreezableProperty, value);
        }
    }
}
