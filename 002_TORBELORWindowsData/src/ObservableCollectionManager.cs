/*
 * Keeps two observable lists in step by replaying each CollectionChanged event from one list onto
 * the other through CollectionHelper insert, move, remove, replace or reset calls. Both lists are
 * held through weak references and weak event tokens, so the manager does not keep them alive, and
 * Dispose releases both subscriptions. The receiving side's comparer locates matching items, and
 * its predicate can veto a change. The parent set through SetParent supplies the ignore list that
 * stops a replayed change from echoing back, and it must be set before events arrive.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

#endregion
namespace TORBELOR.Windows.Data
{
	internal class ObservableCollectionManager
		: IDisposable, IWeakEventListener<NotifyCollectionChangedEventArgs>
	{
		public static ObservableCollectionManager Track(INotifyCollectionChanged left, INotifyCollectionChanged right)
		{
			return new ObservableCollectionManager(left,right);
		}

		public static ObservableCollectionManager Track(INotifyCollectionChanged left, INotifyCollectionChanged right, IEqualityComparer comparer)
		{
			return new ObservableCollectionManager(left,right) { LeftComparer = comparer, RightComparer = comparer };
		}

        protected ObservableCollectionManager(INotifyCollectionChanged left, INotifyCollectionChanged right)
        {
        	 // Once a list is collected, or if it is not an IList, LeftCollection or
        	 // RightCollection returns null, and changes toward it are skipped.
        	 this.left = new WeakReference(left);
        	 this.right = new WeakReference(right);

       		// The manager itself is the listener, so events come in through ReceiveWeakEvent,
       		// which passes the sender on to HandleCollectionChanged.
       		leftToken = WeakEvent.Subscribe("CollectionChanged", left, this);
        	rightToken = WeakEvent.Subscribe("CollectionChanged", right, this);
        }

		protected IEqualityComparer LeftComparer { get; set; }

		protected IEqualityComparer RightComparer { get; set; }

		public Func<NotifyCollectionChangedEventArgs, bool> LeftSyncPredicate { get; set; }

		public Func<NotifyCollectionChangedEventArgs, bool> RightSyncPredicate { get; set; }
		
		protected IList LeftCollection
		{
			get { return left.Target as IList; }
		}

		protected IList RightCollection
		{
			get { return right.Target as IList; }
		}

		void IDisposable.Dispose()
		{
			OnDisposing();
		}

		protected virtual void OnDisposing()
		{
			leftToken.Unsubscribe();
			leftToken = null;

			rightToken.Unsubscribe();
			rightToken = null;
		}

		void IWeakEventListener<NotifyCollectionChangedEventArgs>.ReceiveWeakEvent(Object sender, NotifyCollectionChangedEventArgs args)
		{
			HandleCollectionChanged(sender as IList, args);
		}

		private void HandleCollectionChanged(IList sender, NotifyCollectionChangedEventArgs args)
		{
			// The sender is ignored while its change is applied. When the target then reports the
			// resulting change, that handler finds its own target ignored and does not copy the
			// change back.
			using(parentCollection.IgnoreCollection(sender))
			{
				IEqualityComparer comparer = GetEffectiveComparer(sender);
				Func<NotifyCollectionChangedEventArgs, bool> syncPredicate = GetEffectiveSyncPredicate(sender);
				IList targetCollection = GetTargetCollection(sender);

				// A change is skipped when the other side is gone or read only, when the target is
				// itself being written from elsewhere, when tracking is suspended, or when the
				// receiving side's predicate returns false.
				if (targetCollection != null
					&& targetCollection.IsReadOnly == false
					&& parentCollection.IsCollectionIgnored(targetCollection) == false
					&& syncPredicate(args) == true)
				{
					IList stableSource = GetCorrectSource(sender,args);
					IEnumerable items = GetSourceItems(sender,stableSource);
					
					switch (args.Action)
					{
						case NotifyCollectionChangedAction.Add:
						{	
							CollectionHelper.Insert(targetCollection, items, args.NewStartingIndex, comparer);
							break;
						}
						case NotifyCollectionChangedAction.Move:
						{
							// The moved item is located in the target with the comparer and moved
							// to NewStartingIndex. Only the first item of the event is used.
							CollectionHelper.Move(targetCollection, CollectionHelper.FindEqualElement(targetCollection, items.ElementAt(0), comparer), args.NewStartingIndex);
							break;
						}
						case NotifyCollectionChangedAction.Remove:
						{
							CollectionHelper.Remove(targetCollection, items, comparer);
							break;
						}
						case NotifyCollectionChangedAction.Replace:
						{
							// The old item goes through GetSourceItems like the new one, so a
							// converting subclass looks for the converted copy in the target.
							CollectionHelper.Replace(targetCollection, items.ElementAt(0), GetSourceItems(sender, args.OldItems).ElementAt(0), comparer);
							break;
						}
						case NotifyCollectionChangedAction.Reset:
						{
							CollectionHelper.Reset(items, targetCollection);
							break;
						}
					}
				}
			}
		}

		private static IList GetCorrectSource(IList sender, NotifyCollectionChangedEventArgs args)
		{
			// Remove uses OldItems, and other actions use NewItems when present. A Reset, or an
			// event without new items, falls back to the whole sender, so the target is rebuilt
			// from the full source list.
			if (args.Action == NotifyCollectionChangedAction.Remove && args.OldItems.Count > 0)
			{
				return args.OldItems;
			}
			else if (args.Action != NotifyCollectionChangedAction.Reset && args.NewItems != null)
			{
				return args.NewItems;
			}
			else
			{
				return sender;
			}
		}

		protected virtual IEnumerable GetSourceItems(Object source, IEnumerable items)
		{
			return items;
		}

		public override bool Equals(Object obj)
		{
			// Two managers are equal when they track the same left list and the same right list.
			// The owning collection's Contains relies on this to detect duplicates.
			ObservableCollectionManager changeManager = obj as ObservableCollectionManager;

			return (changeManager != null
				&& Object.Equals(RightCollection,changeManager.RightCollection)
				&& Object.Equals(LeftCollection,changeManager.LeftCollection));
		}

		public override int GetHashCode()
		{
			return LeftCollection.GetHashCode() ^ RightCollection.GetHashCode();
		}

		private IList GetTargetCollection(Object sender)
		{
			IList targetCollection = null;

			// A change from the left is written to the right and vice versa. If the other side has
			// been collected, the result is null.
			if (sender == LeftCollection && RightCollection != null)
			{
				targetCollection = RightCollection;
			}
			else if (sender == RightCollection && LeftCollection != null)
			{
				targetCollection = LeftCollection;
			}

			return targetCollection;
		}

		private IEqualityComparer GetEffectiveComparer(Object sender)
		{
			IEqualityComparer comparer = null;

			// The comparer belongs to the receiving side: a left change is matched with
			// RightComparer, and EqualityComparer<Object>.Default is used when none was set.
			if (sender == LeftCollection && RightCollection != null)
			{
				comparer = RightComparer;
			}
			else if (sender == RightCollection && LeftCollection != null)
			{
				comparer = LeftComparer;
			}

			if (comparer == null)
			{
				comparer = EqualityComparer<Object>.Default;
			}

			return comparer;
		}

		protected Func<NotifyCollectionChangedEventArgs, bool> GetEffectiveSyncPredicate(Object sender)
		{
			Func<NotifyCollectionChangedEventArgs, bool> effectivePredicate = null;

			// Likewise, RightSyncPredicate decides which left changes reach the right. With no
			// predicate set, every change passes.
			if (sender == LeftCollection && RightCollection != null)
			{
				effectivePredicate = RightSyncPredicate;
			}
			else if (sender == RightCollection && LeftCollection != null)
			{
				effectivePredicate = LeftSyncPredicate;
			}

			if (effectivePredicate == null)
			{
				effectivePredicate = args => true;
			}

			return effectivePredicate;
		}

		readonly WeakReference left;
		readonly WeakReference right;

        WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs> leftToken;
        WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs> rightToken;

        private ObservableCollectionManagerCollection parentCollection;

        internal void SetParent(ObservableCollectionManagerCollection parent)
        {
        	parentCollection = parent;
        }
	}
}
