/*
 * A static method shaped like a property-changed callback; its body is empty, so calling it has no
 * effect.
 */
namespace TORBELOR.Windows.Controls
{
    using System.Windows;

    public static class SilverlightMemoryLeaks
    {
        public static void PatchInlineStyle(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
    }
}
