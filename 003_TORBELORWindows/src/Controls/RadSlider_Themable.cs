/*
 * Resets the slider's default style key to the RadSlider type so that the current theme's style is
 * applied again.
 */
using System.Windows;
using TORBELOR.Windows.Controls.Animation;
using TORBELOR.Windows.Controls.Slider;

namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider : IThemable
    {
        /// <summary>	
        /// Changes to the corresponding theme.	
        /// </summary>	
        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadSlider));
        }
    }
}
