/*
 * Connects a query-and-info drag model to DragDropManager's routed drag events. SetAllowDrag
 * attaches OnDragInitialized, which asks DragQuery listeners whether to start, fills the drag
 * visual and data, and attaches completion, feedback, continue and cue-position handlers to the
 * source. SetAllowDrop wires targets so each DragOver runs a drop query and then a source query,
 * recording the outcome per destination. Drop and DragDropCompleted both lead to FinishDrag, which
 * raises either completion or cancel info and then calls Reset. Cancelling sets a flag that the
 * next QueryContinueDrag turns into a cancel action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TORBELOR.Windows.Controls.Scrolling;
using TORBELOR.Windows.DragDrop;
using TORBELOR.Windows.Controls;
using Size = System.Windows.Size;
using DragEventArgs = TORBELOR.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = TORBELOR.Windows.DragDrop.GiveFeedbackEventArgs;
using QueryContinueDragEventArgs = TORBELOR.Windows.DragDrop.QueryContinueDragEventArgs;

namespace TORBELOR.Windows.Controls.DragDrop
{
	internal class DragDropProvider : DragDropProviderBase
	{
		/// <summary>
		/// Maps a destination's GetHashCode to whether its last DragOver approved the drop;
		/// FinishDrag reads it and Reset clears it.
		/// </summary>
		private Dictionary<int, bool> approvedDestinations = new Dictionary<int, bool>();
		/// <summary>
		/// Outcome of the latest DragOver or DragLeave, used by FinishDrag when the destination has
		/// no entry in approvedDestinations.
		/// </summary>
		private bool isDropPossible;
		/// <summary>
		/// Held weakly so the provider does not keep the root element alive; the getter returns
		/// null once it is collected.
		/// </summary>
		private WeakReference rootVisualReference;

		/// <summary>
		/// Set by CancelDragging and cleared when a new drag initializes; OnQueryContinue reads it
		/// to abort the drag.
		/// </summary>
		private bool IsCancellingDrag { get; set; }
		public override void CancelDrag()
		{
			// CancelDragging does nothing unless IsDragging; Reset then restores default options
			// either way.
			CancelDragging();
			Reset();
		}

		public override void StartDrag(FrameworkElement dragSource, object payload, object dragCue)
		{
			// OnDragInitialized reads the drag visual and data from these Options values.
			Options.Payload = payload;
			Options.DragCue = dragCue;
			
			DragDropManager.DoDragDrop(dragSource, payload, DragDropEffects.All, DragDropKeyStates.None, dragCue, default(Point), default(Point));
		}

		public override void SetAllowDrag(DependencyObject obj, bool value)
		{
			DragDropManager.SetAllowDrag(obj, value);
			if (value)
			{
				DragDropManager.AddDragInitializeHandler(obj, OnDragInitialized);
			}
			else
			{
				DragDropManager.RemoveDragInitializeHandler(obj, OnDragInitialized);
			}
		}

		/// <summary>
		/// Runs when a drag starts on an element enabled by SetAllowDrag. The drag goes ahead only
		/// if the DragQuery result is true, possibly forced by auto-drag in RaiseDragQuery;
		/// otherwise it is cancelled and state is reset.
		/// </summary>
		public void OnDragInitialized(object sender, DragInitializeEventArgs e)
		{
			IsCancellingDrag = false;
			IsDragging = true;

			Options.Status = DragStatus.DragQuery;
			Options.Source = e.OriginalSource as FrameworkElement ?? e.Source as FrameworkElement;
			FrameworkElement fe = ApplicationHelper.GetFirstLogicalRoot(Options.Source);
			// A Popup's content sits in its own visual tree, so its child is used as the root for
			// coordinate transforms.
			if (fe is System.Windows.Controls.Primitives.Popup)
			{
				fe = (fe as System.Windows.Controls.Primitives.Popup).Child as FrameworkElement;
			}
			// Converts the start point from source to root coordinates: a source placed at
			// (100,50) with a click at (5,5) gives (105,55).
			Point startPoint = Options.Source.TransformToVisual(fe).Transform(e.RelativeStartPoint);
			RootVisual = fe;
			Options.MouseClickPoint = startPoint;
			RelativeStartPoint = e.RelativeStartPoint;
			Options.CurrentDragPoint = startPoint;
			DragDropQueryEventArgs args = RaiseDragQuery();
			bool? queryResult = args.QueryResult;
			// A null QueryResult counts as refusal here.
			if (queryResult.GetValueOrDefault())
			{
				Options.Status = DragStatus.DragInProgress;
				RaiseDragInfo();
				// The offset is applied only when non-zero, so a zero DragCueOffset leaves the
				// event's own offset untouched.
				if (DragCueOffset.X != 0.0 || DragCueOffset.Y != 0.0)
				{
					e.DragVisualOffset = DragCueOffset;
				}
				e.DragVisual = Options.DragCue;
				e.Data = Options.Payload;
				e.AllowedEffects = DragDropEffects.All;

				// Removing before adding keeps repeated drags from the same source from attaching
				// the same handler twice.
				DragDropManager.RemoveDragDropCompletedHandler(Options.Source, OnDragDropCompleted);
				DragDropManager.RemoveGiveFeedbackHandler(Options.Source, OnGiveFeedBack);
				DragDropManager.RemoveQueryContinueDragHandler(Options.Source, OnQueryContinue);
				DragDropManager.RemoveDragCuePositionEventHandler(Options.Source, OnPositioningDragCue);

				DragDropManager.AddDragDropCompletedHandler(Options.Source, OnDragDropCompleted);
				DragDropManager.AddGiveFeedbackHandler(Options.Source, OnGiveFeedBack);
				DragDropManager.AddQueryContinueDragHandler(Options.Source, OnQueryContinue);
				DragDropManager.AddDragCuePositionEventHandler(Options.Source, OnPositioningDragCue);

				e.Handled = args.Handled;
			}
			e.Cancel = !queryResult.GetValueOrDefault();
			if (e.Cancel)
			{
				Reset();
			}
		}

		private void OnQueryContinue(object sender, QueryContinueDragEventArgs args)
		{
			// Turns a pending CancelDrag or failed finish into a cancel of the running drag
			// operation.
			if (IsCancellingDrag)
			{
				args.Action = DragAction.Cancel;
			}
		}

		public void OnGiveFeedBack(object sender, GiveFeedbackEventArgs args)
		{
			// Uses the cursor from Options when one is set and falls back to the arrow; marking
			// the event handled keeps this cursor.
			if (Options.CurrentCursor != null)
			{
				args.SetCursor(Options.CurrentCursor);
			}
			else
			{
				args.SetCursor(Cursors.Arrow);
			}
			args.Handled = true;
		}

		public override void SetAllowDrop(DependencyObject obj, bool value)
		{
			// Elements that are not FrameworkElements are ignored; passing false only detaches the
			// handlers.
			FrameworkElement fe = obj as FrameworkElement;
			if (fe != null && value)
			{
				fe.AllowDrop = value;
				// Detaching first keeps a repeated SetAllowDrop(true) from attaching the same
				// handler twice.
				DragDropManager.RemoveDragOverHandler(fe, OnElementDragOver);
				DragDropManager.RemoveDragLeaveHandler(fe, OnElementDragLeave);
				DragDropManager.RemoveDragDropCompletedHandler(fe, OnElementDragDropCompleted);
				DragDropManager.RemoveDropHandler(fe, OnElementDrop);

				DragDropManager.AddDragOverHandler(fe, OnElementDragOver);
				DragDropManager.AddDragLeaveHandler(fe, OnElementDragLeave);
				DragDropManager.AddDragDropCompletedHandler(fe, OnElementDragDropCompleted);
				DragDropManager.AddDropHandler(fe, OnElementDrop);
			}
			else if (fe != null)
			{
				fe.AllowDrop = value;
				DragDropManager.RemoveDragOverHandler(fe, OnElementDragOver);
				DragDropManager.RemoveDragLeaveHandler(fe, OnElementDragLeave);
				DragDropManager.RemoveDragDropCompletedHandler(fe, OnElementDragDropCompleted);
				DragDropManager.RemoveDropHandler(fe, OnElementDrop);
			}
		}


		/// <summary>
		/// Empty here, so the base timer loop in OnAdjustingScrollViewers scrolls nothing for this
		/// provider.
		/// </summary>
		protected override void AdjustScrollViewer(IScrollViewerAdapter viewer, Point currentPoint)
		{
		}

		internal override void SetCursor()
		{
			
		}

		internal override void ResetCursor()
		{
		}
	   
		public override void Dispose()
		{
			
		}

		public UIElement RootVisual
		{
			get
			{
				if (rootVisualReference != null && rootVisualReference.IsAlive)
				{
					return rootVisualReference.Target as UIElement;
				}
				return null;
			}
			set
			{
				rootVisualReference = new WeakReference(value);
			}
		}

		/// <summary>
		/// On each DragOver the element becomes the destination, a drop query is raised, and only
		/// if it returns true the source is queried as well. Both must return true, or the drop
		/// query alone when there is no source, for DropPossible; otherwise DropImpossible.
		/// </summary>
		public void OnElementDragOver(object sender, DragEventArgs e)
		{
			if (Options.Effects != null)
			{
				e.Effects = Options.Effects.Value;
			}
			// Kept so the previous approved destination is notified only on the transition into
			// DropImpossible, not on every DragOver.
			DragStatus prevStatus = Options.Status;
			Options.Destination = sender as FrameworkElement;
			Options.Status = DragStatus.DropDestinationQuery;

			if (Options.Destination != null)
			{
				Options.RelativeDragPoint = e.GetPosition(Options.Destination);                
				// Drag point is measured against the root captured at drag start, else the
				// destination's own root visual.
				Options.CurrentDragPoint = e.GetPosition(this.RootVisual ?? ApplicationHelper.GetRootVisual(Options.Destination));
			}

			Options.DropDataObject = e.Data as DataObject;
			DragDropQueryEventArgs args = RaiseDropQuery();
			bool? firstResult = args.QueryResult;
			bool? originalResult = null;

			if (firstResult == true)
			{
				Options.Status = DragStatus.DropSourceQuery;
				originalResult = RaiseDragQuery().QueryResult;
			}
			if ((firstResult == true && (originalResult == true || Options.Source == null)))
			{
				Options.Status = DragStatus.DropPossible;
				RaiseDropInfo();
				RaiseDragInfo();
				OnDropPossible();
				isDropPossible = true;

				if (this.approvedDestinations.ContainsKey(Options.Destination.GetHashCode()))
				{
					this.approvedDestinations[Options.Destination.GetHashCode()] = true;
				}
				else
				{
					this.approvedDestinations.Add(Options.Destination.GetHashCode(), true);
				}
			}
			else
			{
				Options.Status = DragStatus.DropImpossible;
				isDropPossible = false;
				if (this.approvedDestinations.ContainsKey(Options.Destination.GetHashCode()))
				{
					this.approvedDestinations[Options.Destination.GetHashCode()] = false;
				}
				else
				{
					this.approvedDestinations.Add(Options.Destination.GetHashCode(), false);
				}
				// Tells the earlier approved destination and the source that the drop is no longer
				// possible, once per transition.
				if (prevStatus != DragStatus.DropImpossible)
				{
					NotifyPreviousApprovedDestination();
				}
			}

			// Same condition as the branch above: grants the allowed effects when the drop is
			// possible, none otherwise.
			e.Effects = (firstResult == true && (originalResult == true || Options.Source == null)) ? e.AllowedEffects : DragDropEffects.None;
			e.Handled = args.Handled;
		}

		public void OnElementDragLeave(object sender, DragEventArgs args)
		{
			// Notifies the last approved destination, or the source and the last not-approved
			// destination, and then marks the current destination as not approved.
			OnDropImpossible();
			isDropPossible = false;
			if (Options.Destination != null)
			{
				if (this.approvedDestinations.ContainsKey(Options.Destination.GetHashCode()))
				{
					this.approvedDestinations[Options.Destination.GetHashCode()] = false;
				}
				else
				{
					this.approvedDestinations.Add(Options.Destination.GetHashCode(), false);
				}
			}
		}

		public void OnElementDrop(object sender, DragEventArgs e)
		{
			// The drop target becomes the destination before FinishDrag looks up its approval.
			Options.Destination = sender as FrameworkElement;
			Options.DropDataObject = e.Data as DataObject;
		   FinishDrag();
			e.Handled = true;
		}

		public void OnElementDragDropCompleted(object sender, DragDropCompletedEventArgs e)
		{
			
		}

		private void FinishDrag()
		{
			// Uses the destination's recorded approval when present, else isDropPossible. Example:
			// DragOver approved element A, then a drop on A raises DragComplete info to the source
			// and DropComplete info to A.
			if (Options.Destination != null && (approvedDestinations.ContainsKey(Options.Destination.GetHashCode()) ? approvedDestinations[Options.Destination.GetHashCode()] : this.isDropPossible))
			{
				Options.Status = DragStatus.DragComplete;
				RaiseDragInfo();
				Options.Status = DragStatus.DropComplete;
				RaiseDropInfo();
			}
			else
			{
				// CancelDragging raises DragCancel and sets IsCancellingDrag; Reset then runs in
				// both branches.
				if (IsDragging)
				{
					CancelDragging();
				}
			}
			Reset();
		}

		private void CancelDragging()
		{
			// The IsDragging check makes repeated calls harmless: only the first raises
			// DragCancel.
			if (IsDragging)
			{
				IsDragging = false;
				NotifyPreviousApprovedDestination();
				Options.Status = DragStatus.DragCancel;
				this.RaiseDragInfo();
				Options.Status = DragStatus.None;
				// Read by OnQueryContinue so the running drag operation stops.
				this.IsCancellingDrag = true;
			}
		}

		internal override void Reset()
		{
			// The base resets IsDragging, the cue offset and Options; here the scroll timer stops
			// and the start point and per-destination approvals are cleared.
			base.Reset();
			if (ScrollViewerScrollTimer != null)
			{
				ScrollViewerScrollTimer.Stop();
			}
			RelativeStartPoint = default(Point);
			approvedDestinations.Clear();
		}

		public void OnDragDropCompleted(object subject, DragDropCompletedEventArgs args)
		{
			// After a drop, FinishDrag has already reset IsDragging, so completion does not raise
			// completion info twice.
			if (IsDragging)
			{
				FinishDrag();
			}
		}

		private Point RelativeStartPoint { get; set; }

		/// <summary>
		/// Shifts the cue only on axes where the click point lies beyond the cue's size. Example:
		/// cue 100 wide, click at X=150 gives X offset 100; click at X=80 leaves X at 0.
		/// </summary>
		public void OnPositioningDragCue(object sender, DragCuePositionEventArgs args)
		{
			FrameworkElement dragCue = Options.DragCue as FrameworkElement;
			if (dragCue != null && dragCue.ActualWidth > 0 && dragCue.ActualHeight > 0)
			{
				Point p = new Point();
				if (dragCue.ActualWidth < RelativeStartPoint.X)
				{
					p.X = RelativeStartPoint.X - dragCue.ActualWidth / 2;
				}
				if (dragCue.ActualHeight < RelativeStartPoint.Y)
				{
					p.Y = RelativeStartPoint.Y - dragCue.ActualHeight / 2;
				}
				args.DragCueOffset = p;
			}
		}
	}
}
