using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Abstract implementation of IDragDropBehavior. Provides default implementation for core drag and drop behavior
    /// and provides customization points to derivatives.
    /// </summary>
    public abstract class DragDropBehavior<TState> : DependencyObject, IDragDropBehavior<TState> where TState : DragDropState
    {
        protected DragDropBehavior()
        {
            AllowReorder = true;
        }

        #region PUBLIC
    #region ItemTypeProperty definition

        public static readonly DependencyProperty ItemTypeProperty = DependencyProperty.Register("ItemType", typeof(System.Type), typeof(DragDropBehavior<TState>), null);

        /// <summary>
        /// Type of items being dragged.
        /// </summary>
        public System.Type ItemType
        {
            get { return (System.Type)GetValue(ItemTypeProperty); }
            set { SetValue(ItemTypeProperty, value); }
        }
        #endregion

    #region AllowReorderProperty definition

        /// <summary>
        /// When set to True, the target of a drag event will be treated as final drop destination. 
        /// If AllowReorder is False, dropping onto the source ItemsControl is implicitly disallowed.
        /// </summary>
        public bool AllowReorder { get; set; }
        #endregion
      
        /// <summary>
        /// Determines how a given state will affect the source and destination ItemsControls.
        /// </summary>
        /// <param name="state">The DragDropState_.</param>
        /// <returns>A DragDropEffects enumeration.</returns>
        public virtual DragDropEffects GetDragDropEffects(TState state)
        {
            if (!CanDrop(state))
            {
                return DragDropEffects.None;
            }

            if (IsMovingItems(state))
            {
                return DragDropEffects.Move;
            }

            return DragDropEffects.Copy;
        }

        /// <summary>
        /// If called when provided with a state, determines if a drag operation should be allowed
        /// to originate from the specified source ItemsControl.
        /// </summary>
        /// <param name="state">The DragDropState to query.</param>
        /// <returns>True when the ItemsControl can support a drag operation. False otherwise.</returns>
        public virtual bool CanStartDrag(TState state)
        {
            return state.DraggedItems.OfType<object>().Any();
        }

        /// <summary>
        /// If called when provided with a state, determines if the given ItemsControl can accept a drop.
        /// </summary>
        /// <param name="state">The DragDropState to query.</param>
        /// <returns>True when drop can be handled, False otherwise.</returns>
        public virtual bool CanDrop(TState state)
        {
            return (state.DraggedItems.OfType<object>().Any() && AllowReorder) || !state.IsSameControl; 
        }

        /// <summary>
        /// Moves or copies the dragged items in the given state from the source ItemsControl into
        /// the destination ItemsControl.
        /// </summary>
        /// <param name="state">The DragDropState to drop.</param>
        public virtual void Drop(TState state)
        {
            IEnumerable itemsToInsert = state.DraggedItems;
            int insertIndex = state.InsertIndex;

            if (state.IsSameControl)
            {
                if (IsMovingItems(state))
                {
                    if (insertIndex != -1)
                    {
                        insertIndex -= state.DraggedItems.OfType<object>().Count(item => state.DestinationItemsSource.IndexOf(item) < insertIndex);
                    }
                    RemoveItems(state.DestinationItemsSource, state.DraggedItems);
                }
                else
                {
                    itemsToInsert = CopyDraggedItems(state);
                }
            }

            InsertItems(state.DestinationItemsSource, insertIndex, itemsToInsert);
        }

        /// <summary>
        /// Provides a method to apply custom copy behavior when CopyItems is invoked.
        /// </summary>
        /// <param name="state">The current drag drop state.</param>
        protected virtual IEnumerable<object> CopyDraggedItems(TState state)
        {
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Provides necessary notification and post-processing for a canceled drag and drop operation.
        /// </summary>
        /// <param name="state">The DragDropState from the point at which the drag operation was canceled.</param>
        public virtual void DragDropCanceled(TState state)
        {
        }

        /// <summary>
        /// Provides necessary notification and post-processing for a completed drag and drop.
        /// </summary>
        /// <param name="state">The DragDropState from the time the drag operation completed.</param>
        public virtual void DragDropCompleted(TState state)
        {
            // In this case we are dropping items into an ItemsControl bound to a different ItemsSource.
            // When DragDropEffect is set to Move, we should attempt to remove the items from the source's ItemsSource, but only on drop complete.
            if (!state.IsSameControl && IsMovingItems(state))
            {
                RemoveItems(state.SourceItemsSource, state.DraggedItems);
            }
        }

        /// <summary>
        /// Allows custom coercion of the state's dragged items based on behavior-specific logic. 
        /// Defatult implementation simply returns the items as-is.
        /// </summary>
        /// <param name="state">The current DragDropState.</param>
        public virtual IEnumerable CoerceDraggedItems(TState state)
        {
            return state.DraggedItems;
        }
        #endregion

        #region PROTECTED
    #region IList extension methods
        protected static void RemoveItems(IList source, IEnumerable items)
        {
            foreach (object item in items)
            {
                source.Remove(item);
            }
        }

        protected static void InsertItems(IList source, int index, IEnumerable items)
        {
            if(index == -1)
            {
                index = source.Count;
            }
            foreach (object item in items)
            {
                source.Insert(index++, item);
            }
        }
    #endregion

        /// <summary>
        /// Customization point allowing derivatives to change the semantics of 'move modifier' behavior to 
        /// which you can implicitly opt.
        /// </summary>
        /// <param name="state">The current DragDropState.</param>
        /// <returns>True when items should be moved, False when they should be copied.</returns>
        protected virtual bool IsMovingItems(TState state)
        {
            return !state.IsControlDown;
        }
        #endregion
    }
}
