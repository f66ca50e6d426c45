namespace TORBELOR.Windows.Controls.Carousel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a collection that can notify interested parties when changes have occured
    /// </summary>
    public class ObservableUIElementCollection : UIElementCollection, INotifyCollectionChanged
    {
        /// <summary>
        /// Occurs when the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObservableUIElementCollection"/> class.
        /// </summary>
        /// <param name="visualParent">The visual parent.</param>
        /// <param name="logicalParent">The logical parent.</param>
        public ObservableUIElementCollection(UIElement visualParent, FrameworkElement logicalParent)
            : base(visualParent, logicalParent)
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Object"/> at the specified <paramref name="index"/> in the <see cref="UIElementCollection"/>.
        /// </summary>
        /// <returns>The <see cref="T:System.Object"/> at the specified <paramref name="index"/> in the <see cref="UIElementCollection"/>.</returns>
        /// <param name="index">The zero-based index of the element in the collection.</param>
        /// <exception cref="T:System.PlatformNotSupportedException">The collection type is expanded. This exception is thrown on setting the indexer.</exception>
        public override UIElement this[int index]
        {
            get
            {
                return base[index];
            }

            set
            {
                UIElement previousValue = base[index];
                base[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, previousValue));
            }
        }

        /// <summary>
        /// Appends the specified element.
        /// </summary>
        /// <param name="element">The element to append.</param>
        /// <returns>
        /// The index value where the <paramref name="element"/> is appended. The return value is the number of child collection after the append operation.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="element"/> is null.</exception>
        public override int Add(UIElement element)
        {
            int itemPos = base.Add(element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, element, itemPos));

            return itemPos;
        }

        /// <summary>
        /// Removes all elements in the layout collection.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Inserts an element at a specified position.
        /// </summary>
        /// <param name="index">The zero-based index where to insert the <paramref name="element"/>.</param>
        /// <param name="element">The element to insert.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="element"/> is null.</exception>
        public override void Insert(int index, UIElement element)
        {
            base.Insert(index, element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, element, index));
        }

        /// <summary>
        /// Removes a specified element.
        /// </summary>
        /// <param name="element">The element to remove.</param>
        public override void Remove(UIElement element)
        {
            base.Remove(element);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, element));
        }

        /// <summary>
        /// Removes the element at a specified position.
        /// </summary>
        /// <param name="index">The zero-based position of the element to remove.</param>
        public override void RemoveAt(int index)
        {
            UIElement element = this[index];
            if (element != null)
            {
                base.RemoveAt(index);
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, element, index));
            }
        }

        /// <summary>
        /// Removes a number of elements, starting at a specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which to start removing elements.</param>
        /// <param name="count">The number of elements to remove.</param>
        public override void RemoveRange(int index, int count)
        {
            int itemCount = this.Count;
            if (count > itemCount - index)
            {
                count = itemCount - index;
            }

            if (count > 0)
            {
                List<UIElement> collection = new List<UIElement>();
                for (int i = 0; i < count; i++)
                {
                    collection.Add(this[index + i]);
                }

                base.RemoveRange(index, count);
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, collection, index));
            }
        }

        /// <summary>
        /// Called when the collection changes.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, e);
            }
        }
    }
}
