using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a list of PathStop objects that is exposed on the PathStops control.
    /// </summary>
    public class PathStopCollection : Animatable, IList, IList<PathStop>
    {
        private List<PathStop> stopsCollection;
        private SortedDictionary<double, PathStop> internalStopsCollection;

        /// <summary>
        /// Gets the number of PathStop objects in the PathStopCollection.
        /// </summary>
        public int Count
        {
            get
            {
                this.ReadPreamble();
                return stopsCollection.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PathStopCollection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                this.ReadPreamble();
                return IsFrozen;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the PathStopCollection is thread synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                this.ReadPreamble();
                return IsFrozen || (Dispatcher != null);
            }
        }

        /// <summary>
        /// Gets a value that can be used to synchronize access to PathStopCollection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                this.ReadPreamble();
                return this;
            }
        }

        /// <summary>
        /// Gets a value indicating the capacity of the PathStopCollection is fixed.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get
            {
                return IsReadOnly;
            }
        }

        bool IList.IsFixedSize
        {
            get
            {
                return IsFixedSize;
            }
        }

        bool IList.IsReadOnly
        {
            get
            {
                return IsReadOnly;
            }
        }

        internal SortedDictionary<double, PathStop> InternalStopsCollection
        {
            get
            {
                return internalStopsCollection;
            }
        }

        /// <summary>
        /// Gets or sets a specified PathStop from the PathStopCollection.
        /// </summary>
        public PathStop this[int index]
        {
            get
            {
                this.ReadPreamble();
                return stopsCollection[index];
            }
            set
            {
                this.WritePreamble();
                if (stopsCollection[index] != value)
                {
                    OnFreezablePropertyChanged(stopsCollection[index], value);
                    stopsCollection[index] = value;
                    AddInternal(value);
                }
                WritePostscript();
            }
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                this[index] = (PathStop)value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the PathStopCollection class.
        /// </summary>
        public PathStopCollection()
        {
            stopsCollection = new List<PathStop>();
            internalStopsCollection = new SortedDictionary<double, PathStop>();
        }

        /// <summary>
        /// Returns an index of a specified given PathStop from PathStopCollection.
        /// </summary>
        /// <param name="item">The object to locate in the PathStopCollection.</param>
        /// <returns>An index if the item was found. Otherwise returns -1.</returns>
        public int IndexOf(PathStop item)
        {
            this.ReadPreamble();
            return stopsCollection.IndexOf(item);
        }

        /// <summary>
        /// Inserts a specified PathStop into the PathStopCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert value.</param>
        /// <param name="item">The object to insert into the PathStopCollection.</param>
        public void Insert(int index, PathStop item)
        {
            this.WritePreamble();
            OnFreezablePropertyChanged(null, item);
            stopsCollection.Insert(index, item);
            AddInternal(item);
            this.WritePostscript();
        }

        /// <summary>
        /// Removes an item from the PathStopCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            this.WritePreamble();
            TORBELOR.Windows.Controls.Carousel.ControlPoint key = stopsCollection[index];
            OnFreezablePropertyChanged(key, null);
            stopsCollection.RemoveAt(index);
            internalStopsCollection.Remove(key.PathFraction);
            this.WritePostscript();
        }

        /// <summary>
        /// Adds a PathStop to the end of the PathStopCollection.
        /// </summary>
        /// <param name="item">The PathStop to add to the end of the PathStopCollection.</param>
        public void Add(PathStop item)
        {
            this.WritePreamble();
            OnFreezablePropertyChanged(null, item);
            stopsCollection.Add(item);
            AddInternal(item);
            this.WritePostscript();
        }

        /// <summary>
        /// Removes all PathStop objects from the PathStopCollection.
        /// </summary>
        public void Clear()
        {
            this.WritePreamble();
            for (int i = stopsCollection.Count - 1; i >= 0; i--)
            {
                OnFreezablePropertyChanged(stopsCollection[i], null);
            }
            stopsCollection.Clear();
            internalStopsCollection.Clear();
            this.WritePostscript();
        }

        /// <summary>
        /// Determines whether a specified PathStop is in the PathStopCollection.
        /// </summary>
        /// <param name="item">The object to locate in the PathStopCollection.</param>
        /// <returns></returns>
        public bool Contains(PathStop item)
        {
            this.ReadPreamble();
            return stopsCollection.Contains(item);
        }

        /// <summary>
        /// Copies all the elements of the current PathStopCollection to the specified one-dimensional collection,
        ///  starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the PathStopCollection </param>
        /// <param name="arrayIndex">The zero-based relative index in array at which copying begins.</param>
        public void CopyTo(PathStop[] array, int arrayIndex)
        {
            this.ReadPreamble();
            stopsCollection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Copies all the elements of the current PathStopCollection to the specified one-dimensional collection,
        ///  starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the PathStopCollection </param>
        /// <param name="index">The zero-based relative index in array at which copying begins.</param>
        public void CopyTo(Array array, int index)
        {
            this.ReadPreamble();
            if (array == null)
                throw new ArgumentNullException("array");

            if (index < 0 || index + stopsCollection.Count > array.Length)
                throw new ArgumentOutOfRangeException("index");

            if (array.Rank != 1)
                throw new ArgumentException("Bad Rank", "array");

            try
            {
                int count = stopsCollection.Count;
                for (int i = 0; i < count; i++)
                {
                    array.SetValue(stopsCollection[i], index + i);
                }
            }
            catch (InvalidCastException e)
            {
                throw new ArgumentException("Bad destination array", e);
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specified PathStop from the PathStopCollection.
        /// </summary>
        /// <param name="item">The object to remove from the PathStopCollection.</param>
        /// <returns>Returns TRUE if the PathStop was successfully removed from the PathStopCollection.</returns>
        public bool Remove(PathStop item)
        {
            this.WritePreamble();
            int index = stopsCollection.IndexOf(item);
            if (index < 0) return false;
            OnFreezablePropertyChanged(stopsCollection[index], null);
            stopsCollection.RemoveAt(index);
            internalStopsCollection.Remove(item.PathFraction);
            this.WritePostscript();
            return true;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the PathStopCollection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<PathStop> GetEnumerator()
        {
            this.ReadPreamble();
            return stopsCollection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            this.ReadPreamble();
            return stopsCollection.GetEnumerator();
        }

        int IList.Add(object value)
        {
            Add((PathStop)value);
            return Count - 1;
        }

        void IList.Clear()
        {
            Clear();
            this.internalStopsCollection.Clear();
        }

        bool IList.Contains(object value)
        {
            return Contains((PathStop)value);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((PathStop)value);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (PathStop)value);
        }

        void IList.Remove(object value)
        {
            Remove((PathStop)value);
        }

        void IList.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        internal void FindNearestPoints(double currentStopPointPathFraction, out PathStop leftNearestStopPint, out PathStop rightNearestStopPint)
        {
            double leftPoint = -1;
            double rightPoint = -1;

            if (this.internalStopsCollection.Values.Count <= 0)
            {
                throw new InvalidOperationException("At least one stop point required for this operation");
            }

            foreach (PathStop pathStop in this.internalStopsCollection.Values)
            {
                if (pathStop.PathFraction >= leftPoint && pathStop.PathFraction <= currentStopPointPathFraction)
                {
                    leftPoint = pathStop.PathFraction;
                }
                else
                {
                    rightPoint = pathStop.PathFraction;
                    break;
                }
            }

            leftNearestStopPint = leftPoint != -1 ? this.internalStopsCollection[leftPoint] : null;

            if (rightPoint == -1)
            {
                rightNearestStopPint = null;
                return;
            }

            rightNearestStopPint = this.internalStopsCollection[rightPoint];
        }

        /// <summary>
        /// When implemented in a derived class, raises the Changed event.
        /// </summary>
        protected override void OnChanged()
        {
            base.OnChanged();
            RebuildInternalCollection();
        }

        #region Freezable

        /// <summary>
        /// Creates a new instance of the PathStopCollection object.
        /// </summary>
        /// <returns></returns>
        protected override Freezable CreateInstanceCore()
        {
            return new PathStopCollection();
        }

        /// <summary>
        /// Makes this instance a deep copy of the specified Animatable.
        /// </summary>
        protected override void CloneCore(Freezable sourceFreezable)
        {
            PathStopCollection animation = (PathStopCollection)sourceFreezable;
            base.CloneCore(sourceFreezable);

            int count = animation.Count;
            stopsCollection = new List<PathStop>();
            for (int i = 0; i < count; i++)
            {
                PathStop value = (PathStop)animation[i].Clone();
                OnFreezablePropertyChanged(null, value);
                stopsCollection.Add(value);
            }

            internalStopsCollection = new SortedDictionary<double, PathStop>();
            foreach (var pathStop in animation.internalStopsCollection.Values)
            {
                PathStop value = (PathStop)pathStop.Clone();
                OnFreezablePropertyChanged(null, value);
                internalStopsCollection.Add(value.PathFraction, value);
            }
        }

        /// <summary>
        /// Makes a copy of the current PathStopCollection object with its current values.
        /// </summary>
        protected override void CloneCurrentValueCore(Freezable sourceFreezable)
        {
            PathStopCollection animation = (PathStopCollection)sourceFreezable;
            base.CloneCurrentValueCore(sourceFreezable);

            int count = animation.Count;
            for (int i = 0; i < count; i++)
            {
                TORBELOR.Windows.Controls.Carousel.ControlPoint value = (TORBELOR.Windows.Controls.Carousel.ControlPoint)animation[i].CloneCurrentValue();
                OnFreezablePropertyChanged(null, value);
                stopsCollection.Add((PathStop)value);
            }

            internalStopsCollection = new SortedDictionary<double, PathStop>();
            foreach (var pathStop in animation.internalStopsCollection.Values)
            {
                PathStop value = (PathStop)pathStop.CloneCurrentValue();
                OnFreezablePropertyChanged(null, value);
                internalStopsCollection.Add(value.PathFraction, value);
            }
        }

        /// <summary>
        /// Makes this instance a frozen copy of the "sourceFreezable".
        /// </summary>
        protected override void GetAsFrozenCore(Freezable sourceFreezable)
        {
            PathStopCollection animation = (PathStopCollection)sourceFreezable;
            base.GetAsFrozenCore(sourceFreezable);

            int count = animation.Count;
            stopsCollection = new List<PathStop>();
            for (int i = 0; i < count; i++)
            {
                TORBELOR.Windows.Controls.Carousel.ControlPoint value = (TORBELOR.Windows.Controls.Carousel.ControlPoint)animation[i].GetAsFrozen();
                OnFreezablePropertyChanged(null, value);
                stopsCollection.Add((PathStop)value);
            }

            internalStopsCollection = new SortedDictionary<double, PathStop>();
            foreach (PathStop pathStop in animation.internalStopsCollection.Values)
            {
                PathStop value = (PathStop)pathStop.GetAsFrozen();
                OnFreezablePropertyChanged(null, value);
                internalStopsCollection.Add(value.PathFraction, value);
            }
        }

        /// <summary>
        /// Makes the instance a frozen copy of the specified Freezable using current property values.
        /// </summary>
        protected override void GetCurrentValueAsFrozenCore(Freezable sourceFreezable)
        {
            PathStopCollection animation = (PathStopCollection)sourceFreezable;
            base.GetCurrentValueAsFrozenCore(sourceFreezable);

            int count = animation.Count;
            stopsCollection = new List<PathStop>();
            for (int i = 0; i < count; i++)
            {
                TORBELOR.Windows.Controls.Carousel.ControlPoint value = (TORBELOR.Windows.Controls.Carousel.ControlPoint)animation[i].GetCurrentValueAsFrozen();
                this.OnFreezablePropertyChanged(null, value);
                stopsCollection.Add((PathStop)value);
            }

            internalStopsCollection = new SortedDictionary<double, PathStop>();
            foreach (PathStop pathStop in animation.internalStopsCollection.Values)
            {
                PathStop value = (PathStop)pathStop.GetCurrentValueAsFrozen();
                OnFreezablePropertyChanged(null, value);
                internalStopsCollection.Add(value.PathFraction, value);
            }
        }

        /// <summary>
        /// Makes this Freezable object unmodifiable or determines whether it can be made unmodifiable.
        /// </summary>
        protected override bool FreezeCore(bool isChecking)
        {
            bool freeze = base.FreezeCore(isChecking);
            int count = stopsCollection.Count;
            for (int i = 0; (i < count) && freeze; i++)
            {
                freeze &= Freeze(stopsCollection[i], isChecking);
            }

            foreach (PathStop pathStop in internalStopsCollection.Values)
            {
                if (!freeze)
                {
                    break;
                }
                freeze &= Freeze(pathStop, isChecking);
            }

            return freeze;
        }
        #endregion

        #region Private Methods

        private void AddInternal(PathStop item)
        {
            if (internalStopsCollection.ContainsKey(item.PathFraction))
            {
                internalStopsCollection[item.PathFraction] = item;
            }
            else
            {
                internalStopsCollection.Add(item.PathFraction, item);
            }
        }

        private void RebuildInternalCollection()
        {
            internalStopsCollection.Clear();
            foreach (PathStop pathStop in stopsCollection)
            {
                if (internalStopsCollection.ContainsKey(pathStop.PathFraction))
                {
                    internalStopsCollection[pathStop.PathFraction] = pathStop;
                }
                else
                {
                    internalStopsCollection.Add(pathStop.PathFraction, pathStop);
                }
            }
        }
        #endregion
    }
}
