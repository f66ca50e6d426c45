/*
 * A resource dictionary that merges the calling thread's modern palette brush dictionary. All
 * instances on one thread share that same merged dictionary object.
 */
using System.ComponentModel;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModernResourceDictionary : ResourceDictionary
    {
        public ModernResourceDictionary()
        {
            this.MergedDictionaries.Add(ModernPalette.ResourceDictionary);
        }
    }
}
