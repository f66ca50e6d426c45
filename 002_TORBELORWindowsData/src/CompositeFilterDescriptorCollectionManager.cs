/*
 * Keeps the and/or setting of two linked filter descriptor collections in step, extending
 * ObservableCollectionManager. It listens through WeakEvent to PropertyChanged on both
 * collections. When one reports a LogicalOperator change, the other collection takes the same
 * operator if the sync predicate allows it. Instances come from Track, and disposing drops both
 * subscriptions.
 */
using TORBELOR.Windows.Data;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal class CompositeFilterDescriptorCollectionManager : ObservableCollectionManager, IWeakEventListener<PropertyChangedEventArgs>
    {
        protected CompositeFilterDescriptorCollectionManager(CompositeFilterDescriptorCollection left, CompositeFilterDescriptorCollection right)
            : base(left, right)
        {
            // Both sides are subscribed, so a change on either one is copied to the other.
            this.leftToken = WeakEvent.Subscribe<INotifyPropertyChanged, PropertyChangedEventArgs>("PropertyChanged", left, this);
            this.rightToken = WeakEvent.Subscribe<INotifyPropertyChanged, PropertyChangedEventArgs>("PropertyChanged", right, this);
        }

        public static ObservableCollectionManager Track(CompositeFilterDescriptorCollection left, CompositeFilterDescriptorCollection right)
        {
            return new CompositeFilterDescriptorCollectionManager(left, right);
        }

        private CompositeFilterDescriptorCollection LeftFilterDescriptors
        {
            get { return (CompositeFilterDescriptorCollection)this.LeftCollection; }
        }

        private CompositeFilterDescriptorCollection RightFilterDescriptors
        {
            get { return (CompositeFilterDescriptorCollection)this.RightCollection; }
        }

        protected override void OnDisposing()
        {
            base.OnDisposing();

            this.leftToken.Unsubscribe();
            this.leftToken = null;

            this.rightToken.Unsubscribe();
            this.rightToken = null;
        }

        void IWeakEventListener<PropertyChangedEventArgs>.ReceiveWeakEvent(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "LogicalOperator")
            {
                CompositeFilterDescriptorCollection source = sender as CompositeFilterDescriptorCollection;
                CompositeFilterDescriptorCollection target = this.GetTargetCollection(sender);

                // The predicate is called with null as its argument. The operator is copied only
                // when it returns true and both collections are known.
                var predicate = this.GetEffectiveSyncPredicate(sender);

                if (source != null && target != null && predicate(null))
                {
                    target.LogicalOperator = source.LogicalOperator;
                }
            }
        }

        private CompositeFilterDescriptorCollection GetTargetCollection(object sender)
        {
            CompositeFilterDescriptorCollection target = null;

            // sender is typed as object, so == compares references. The other collection is
            // returned, or null when sender is neither collection or the other side is null.
            if (sender == this.LeftFilterDescriptors && this.RightFilterDescriptors != null)
            {
                target = this.RightFilterDescriptors;
            }
            else if (sender == this.RightFilterDescriptors && this.LeftFilterDescriptors != null)
            {
                target = this.LeftFilterDescriptors;
            }

            return target;
        }

        /// <summary>
        /// Kept so that OnDisposing can unsubscribe from each collection.
        /// </summary>
        private WeakEvent.WeakEventToken<PropertyChangedEventArgs> leftToken;
        private WeakEvent.WeakEventToken<PropertyChangedEventArgs> rightToken;
    }
}
