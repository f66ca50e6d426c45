/*
 * Typed variant whose Item returns the base item cast to T, where T must implement
 * INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    public class ItemChangedEventArgs<T> : ItemChangedEventArgs where T : INotifyPropertyChanged
    {
        public ItemChangedEventArgs(T item, string propertyName)
            : base(item, propertyName)
        {
        }

        public new T Item
        {
            get
            {
                return (T)base.Item;
            }
        }
    }
}
