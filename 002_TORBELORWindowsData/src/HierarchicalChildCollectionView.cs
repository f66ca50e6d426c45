/*
 * A view over one tree node's children that keeps no sorting, grouping, filtering or hierarchy
 * settings of its own and returns the root view's collections instead. A null source is swapped
 * for the shared empty collection, and that swap is what marks the node as a leaf. Ancestors are
 * not held as references: each view stores its parent's item, and ParentView, Parents and Level
 * look it up in the root's ChildrenViewByItem each time. Collection changes are handled in this
 * view first and then passed on to the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Data {
	/// <summary>
	/// Provides a view over a collection of one parent item's children.
	/// </summary>
	public class HierarchicalChildCollectionView : HierarchicalCollectionViewBase, IHierarchicalChildCollectionView {
		private readonly HierarchicalCollectionView rootView;
		private readonly object item;
		private readonly object parentItem;

		/// <summary>
		/// Only the parent's item is kept, and only when both the parent view and its Item are
		/// non-null. The parent view object is found again later through the root's lookup table.
		/// </summary>
		internal HierarchicalChildCollectionView(System.Collections.IEnumerable sourceCollection, HierarchicalChildCollectionView parentView, HierarchicalCollectionView rootView, object item) : base(sourceCollection ?? HierarchicalCollectionView.EmptySourceCollection) {
			if (parentView != null && parentView.Item != null) {
				parentItem = parentView.Item;
			}

			this.rootView = rootView;
			this.item = item;
		}

		/// <summary>
		/// Gets the <see cref="HierarchyDescriptorCollection" /> used to determine children. Inherited from
		/// <see cref="RootView" />.
		/// </summary>
		/// <value>The <see cref="HierarchyDescriptorCollection" />.</value>
		public override HierarchyDescriptorCollection HierarchyDescriptors {
			get {
				// Before initialization there is nothing to hand out, so null is returned.
				// Afterwards the root's collection is returned, so every child view in the tree
				// uses the root's settings.
				return IsInitialized ? RootView.HierarchyDescriptors : null;
			}
		}

		/// <summary>
		/// Gets the <see cref="SortDescriptorCollection" /> used to sort items in the view. Inherited from
		/// <see cref="RootView" />.
		/// </summary>
		/// <value>The <see cref="SortDescriptorCollection" />.</value>
		public override SortDescriptorCollection SortDescriptors {
			get {
				return IsInitialized ? RootView.SortDescriptors : null;
			}
		}

		/// <summary>
		/// Gets the <see cref="GroupDescriptorCollection" /> used to group items in the view. Inherited from
		/// <see cref="RootView" />.
		/// </summary>
		/// <value>The <see cref="GroupDescriptorCollection" />.</value>
		public override GroupDescriptorCollection GroupDescriptors {
			get {
				return IsInitialized ? RootView.GroupDescriptors : null;
			}
		}
		/// <summary>
		/// Like the public descriptor collections, this comes from the root view once initialized
		/// and is null before that.
		/// </summary>
		internal override SelectDescriptorCollection SelectDescriptors {
			get {
				return IsInitialized ? RootView.SelectDescriptors : null;
			}
		}

		/// <summary>
		/// Gets the <see cref="CompositeFilterDescriptorCollection" /> used to filter items in the view. Inherited from
		/// <see cref="RootView" />.
		/// </summary>
		/// <value>The <see cref="CompositeFilterDescriptorCollection" />.</value>
		public override CompositeFilterDescriptorCollection FilterDescriptors {
			get {
				return IsInitialized ? RootView.FilterDescriptors : null;
			}
		}

		/// <summary>
		/// Gets the <see cref="HierarchicalCollectionView" /> at the top of the view hierarchy this view is contained in.
		/// </summary>
		/// <value>A <see cref="HierarchicalCollectionView" />.</value>
		internal override HierarchicalCollectionView RootView {
			get {
				return rootView;
			}
		}

		/// <summary>
		/// Gets the <see cref="HierarchicalChildCollectionView" /> this <see cref="HierarchicalChildCollectionView" /> is
		/// child to.
		/// </summary>
		/// <value>Containing <see cref="HierarchicalChildCollectionView" />.</value>
		internal HierarchicalChildCollectionView ParentView {
			get {
				// The parent is found by its item in the root's table. If there is no parent item,
				// or no view has been registered for it, the result is null.
				if (ParentItem != null && RootView.ChildrenViewByItem.ContainsKey(ParentItem)) {
					return RootView.ChildrenViewByItem[ParentItem] as HierarchicalChildCollectionView;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the parent item the items in the <see cref="HierarchicalChildCollectionView" /> are derived from.
		/// </summary>
		/// <value>The parent of the items in the <see cref="HierarchicalChildCollectionView" />.</value>
		internal object ParentItem {
			get {
				return this.parentItem;
			}
		}

		/// <summary>
		/// Gets the item all other items in the <see cref="HierarchicalChildCollectionView" /> are children of.
		/// </summary>
		/// <value>Parent item.</value>
		internal object Item {
			get {
				return this.item;
			}
		}

		/// <summary>
		/// Gets the level within the hierarchy that the current <see cref="HierarchicalChildCollectionView" /> exists.
		/// </summary>
		/// <value>The level of this <see cref="HierarchicalChildCollectionView" />.</value>
		internal int Level {
			get {
				// Level counts the ancestors by walking the parent views on every read, so its
				// cost grows with depth. A view with no parent item has level 0, and a view whose
				// parent view has no parent item has level 1.
				return this.Parents.Count();
			}
		}

		/// <summary>
		/// Gets the parents of this <see cref="HierarchicalChildCollectionView" />.
		/// </summary>
		/// <value>
		/// The parents of the <see cref="HierarchicalChildCollectionView" />.<see cref="HierarchicalChildCollectionView" />.
		/// </value>
		internal IEnumerable<HierarchicalChildCollectionView> Parents {
			get {
				// Nothing is yielded unless the root has a view for ParentItem. From there the
				// walk climbs by ParentView, nearest ancestor first, and stops at the first view
				// whose ParentView is null.
				if (ParentItem != null && RootView.ChildrenViewByItem.ContainsKey(ParentItem)) {
					IHierarchicalChildCollectionView parent = RootView.ChildrenViewByItem[ParentItem];
					while (parent != null) {
						yield return parent as HierarchicalChildCollectionView;
						parent = parent.ParentView;
					}
				}
			}
		}

		/// <summary>
		/// Gets the parents of this <see cref="HierarchicalChildCollectionView" />.
		/// </summary>
		/// <value>The <see cref="HierarchicalChildCollectionView" />s including this one and all on this one's level.</value>
		internal IEnumerable<HierarchicalCollectionViewBase> SelfParentsAndRoot {
			get {
				// The order is this view, then its ancestors from nearest to farthest, and the
				// root view always last.
				yield return this;

				foreach (var parent in this.Parents) {
					yield return parent;
				}

				yield return RootView;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="HierarchicalChildCollectionView" /> is a leaf, meaning it's not
		/// expandable.
		/// </summary>
		/// <value>Indicates whether this <see cref="HierarchicalChildCollectionView" /> is a leaf.</value>
		internal bool IsLeaf {
			get {
				// The test compares references, so it is true only for views whose source was null
				// or was the shared empty collection itself. An empty list of its own still counts
				// as expandable.
				return this.SourceCollection == HierarchicalCollectionView.EmptySourceCollection;
			}
		}

		internal override void ProcessCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args) {
			// The change is applied to this view before the root sees it, and the root is skipped
			// when this view was built without one.
			base.ProcessCollectionChanged(args);

			if (RootView != null) {
				RootView.ProcessCollectionChanged(args);
			}
		}

		internal override bool ShouldAdjustCollectionChangedArgs {
			get {
				return true;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents the current <see cref="HierarchicalChildCollectionView" />.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents the current <see cref="HierarchicalChildCollectionView" />.</returns>
		public override string ToString() {
			return String.Format("Item: {0}, Level: {1}", this.Item, this.Level);
		}

		/// <summary>
		/// The explicit interface members forward to the internal ones, so callers using the
		/// interface get the same lookups through the root.
		/// </summary>
		HierarchicalCollectionView IHierarchicalChildCollectionView.RootView {
			get {
				return this.RootView;
			}
		}

		HierarchicalChildCollectionView IHierarchicalChildCollectionView.ParentView {
			get {
				return this.ParentView;
			}
		}

		object IHierarchicalChildCollectionView.Item {
			get {
				return this.Item;
			}
		}

		int IHierarchicalChildCollectionView.Level {
			get {
				return this.Level;
			}
		}

		IEnumerable<HierarchicalChildCollectionView> IHierarchicalChildCollectionView.Parents {
			get {
				return this.Parents;
			}
		}
	}
}
