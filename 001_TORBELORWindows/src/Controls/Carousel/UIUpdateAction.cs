/*
 * Three carousel UI update actions: default, recreate or reset.
 */
namespace TORBELOR.Windows.Controls.Carousel
{
    internal enum UIUpdateAction
    {
        Default = 0,
        Recreate = 1,
        Reset = 2,
    }
}
