/*
 * Holds the active collection managers and the shared state they check before syncing: the lists
 * currently being written and an enabled flag. Adding a manager makes this collection its parent,
 * and removing or clearing managers disposes them, which ends their event subscriptions.
 * IgnoreCollection and Suspend return scopes that set this state when created and undo it on
 * Dispose, so they fit a using block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Data
{
    internal class ObservableCollectionManagerCollection 
		: Collection<ObservableCollectionManager>
    {
		private List<IList> ignoredCollections;

        public ObservableCollectionManagerCollection()
        {
        	ignoredCollections = new List<IList>();
        }

		public bool IsCollectionIgnored(IList collection)
		{
			// While tracking is suspended, every collection counts as ignored, so no manager
			// copies any change.
			return ignoredCollections.Contains(collection) || isEnabled == false;
		}

        protected override void InsertItem(int index, ObservableCollectionManager item)
        {
			// A manager equal to one already held, meaning it tracks the same two lists, is
			// disposed and not added, so a pair is synced only once through this collection.
			if (Contains(item))
			{
				((IDisposable)item).Dispose();
				return;
			}

        	item.SetParent(this);
			base.InsertItem(index,item);
        }

        protected override void ClearItems()
        {
			foreach (ObservableCollectionManager manager in this)
			{
				((IDisposable)manager).Dispose();
			}

        	base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
			((IDisposable)Items[index]).Dispose();
			base.RemoveItem(index);
        }

        #region CollectionIgnoreHelper Class
		private class CollectionIgnoreHelper
			: IDisposable
		{
			public CollectionIgnoreHelper(ObservableCollectionManagerCollection managerCollection, IList ignoredCollection)
			{
				this.managerCollection = managerCollection;
				this.ignoredCollection = ignoredCollection;

				this.managerCollection.IgnoreCollectionInternal(ignoredCollection);
			}

			public void Dispose()
			{
				managerCollection.UnIgnoreCollection(ignoredCollection);

				managerCollection = null;
				ignoredCollection = null;
			}

			private ObservableCollectionManagerCollection managerCollection;
			private IList ignoredCollection;
		}
        #endregion

		private void IgnoreCollectionInternal(IList ignoredCollection)
		{
			// An already ignored list is not added twice, so nested scopes on the same list end at
			// the first Dispose.
			if (ignoredCollections.Contains(ignoredCollection) == false)
			{
				ignoredCollections.Add(ignoredCollection);
			}
		}

		private void UnIgnoreCollection(IList ignoredCollection)
		{
			if (ignoredCollections.Contains(ignoredCollection) == true)
			{
				ignoredCollections.Remove(ignoredCollection);
			}
		}

		public IDisposable IgnoreCollection(IList collection)
		{
			return new CollectionIgnoreHelper(this,collection);
		}

		public IEnumerable<IList> IgnoredCollections
		{
			get { return ignoredCollections; }
		}

		private bool isEnabled = true;

		/// <summary>
		/// A single flag backs Suspend, so disposing any helper resumes tracking even while another
		/// helper is still open.
		/// </summary>
		private void SuspendTracking()
		{
			isEnabled = false;
		}

		private void ResumeTracking()
		{
			isEnabled = true;
		}
		
		#region Class DisableHelper
		private class DisableHelper
		: IDisposable	
		{
			public DisableHelper(ObservableCollectionManagerCollection managerCollection)
			{
				this.managerCollection = managerCollection;
				this.managerCollection.SuspendTracking();
			}

			public void Dispose()
			{
				managerCollection.ResumeTracking();
				managerCollection = null;
			}

			private ObservableCollectionManagerCollection managerCollection;
		}
		#endregion
		
		/// <summary>
		/// Call Dispose on the result to resume tracking
		/// </summary>
		public IDisposable Suspend()
		{
			return new DisableHelper(this);
		}
    }
}
