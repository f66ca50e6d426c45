using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines the existing modern color types that are supported by <see cref="ModernPalette"/>.
    /// </summary>
    [Obsolete("To modify colors use ModernPalette and the ModernPalette.Palette instance. For XAML resources merge the ModernResources resource dictionary in your styles and set ModernResourceExtension for color value.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ModernColorType
    {
        /// <summary>
        /// Non modern. Contains all the non "modern" brushes that are used in the controls
        /// </summary>
        NonModern = -1,

        /// <summary>
        /// Bound color. Used in SL
        /// The color is defined using a binding to an existing in Resources modern color
        /// </summary>
        BoundColor = -2,

        /// <summary>
        /// Accent. The brush used to mark the current status/selection/focuse etc.
        /// </summary>
        Accent = -3,

        /// <summary>
        /// Basic. Used to represent a lighter version of the Main color (when context requires this)
        /// </summary>
        Basic = 0,

        /// <summary>
        /// Strong. Used when a stronger version of the Main color is needed (e.g. from contrast point of view)
        /// </summary>
        Strong,

        /// <summary>
        /// Main. The color that visually describes what a certain brush is supposed to represent.
        /// </summary>
        Main,

        /// <summary>
        /// Marker. The special cases to be visualized, such as MouseOver, Disabled etc.
        /// </summary>
        Marker,

        /// <summary>
        /// The validation color, used to visualize an error.
        /// </summary>
        Validation,

        /// <summary>
        /// Alternative color for scenarios where an inverted brush must be used.
        /// </summary>
        Alternative
    }
}
