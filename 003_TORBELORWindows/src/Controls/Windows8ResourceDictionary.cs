/*
 * Exposes the calling thread's palette resources through merging, so theme brushes, sizes and
 * families resolve from it.
 */
namespace TORBELOR.Windows.Controls
{
    using System.Windows;

    /// <summary>
    /// Represents a resource dictionary that merges the resources of the Windows 8 palette.
    /// </summary>
    public sealed class Windows8ResourceDictionary : ResourceDictionary
    {
        /// <summary>Initalizes a new instance of
        /// <see cref="T:Windows8ResourceDictionary"/>.</summary>
        public Windows8ResourceDictionary()
        {
            // Merges the shared dictionary itself, so later palette changes on this thread show
            // through.
            this.MergedDictionaries.Add(Windows8Palette.ResourceDictionary);
        }
    }
}
