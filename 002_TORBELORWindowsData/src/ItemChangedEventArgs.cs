/*
 * Event data that names an item and one of its properties that changed. The constructor throws
 * ArgumentException for any item that does not implement INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    public class ItemChangedEventArgs : EventArgs
    {
        public ItemChangedEventArgs( object item, string propertyName )
        {
            if( !(item is INotifyPropertyChanged) )
                throw new ArgumentException( "Argument must be INotifyPropertyChanged", "item" );

            this.item = item;
            this.propertyName = propertyName;
        }

        private readonly object item;
        private readonly string propertyName;

        public object Item
        {
            get { return item; }
        }

        public string PropertyName
        {
            get { return propertyName; }
        }
    }
}
