/*
 * Resource dictionary for layouts that merges in the calling thread's Office2013 brush dictionary,
 * building it on first use, so all instances on a thread share the same brushes.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    public sealed class Office2013ResourceDictionary : ResourceDictionary
    {
        #region Constructors

        public Office2013ResourceDictionary()
            : base()
        {
            MergedDictionaries.Add(Office2013Palette.ResourceDictionary);
        }
        #endregion Constructors

    }
}
