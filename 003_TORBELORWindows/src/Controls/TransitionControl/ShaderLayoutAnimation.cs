/*
 * Three layout modes; Instant, value 0, is the enum default.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    public enum ShaderLayoutAnimation
    {
        Instant,
        Fit,
        Animated
    }
}
