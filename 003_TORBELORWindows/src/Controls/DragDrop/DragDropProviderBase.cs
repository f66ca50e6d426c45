/*
 * Abstract base holding the shared drag state, meaning the mutable Options object, IsDragging,
 * thresholds and the last approved and not-approved destinations. It raises the query and info
 * events through which listeners approve drags and drops. Create chooses the concrete provider
 * from the execution mode and host permissions. The Notify methods briefly swap
 * Options.Destination and Status to tell a former destination or the source that a drop is no
 * longer possible, then restore them. A 20 ms DispatcherTimer drives edge auto-scrolling while the
 * pointer stays still.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using TORBELOR.Windows.Controls.Scrolling;
using TORBELOR.Windows.Controls;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Controls.DragDrop
{
	internal abstract class DragDropProviderBase : IDisposable
	{
		private IList<IScrollViewerAdapter> scrollViewersToAdjust;
		/// <summary>
		/// Held weakly; RaiseDropQuery clears it and NotifyNotApprovedDestination updates it.
		/// </summary>
		private WeakReference lastNotApprovedDestination;

		public abstract void CancelDrag();

		public abstract void StartDrag(FrameworkElement dragSource, object payload, object dragCue);

		public abstract void SetAllowDrag(DependencyObject obj, bool value);

		public abstract void SetAllowDrop(DependencyObject obj, bool value);

		protected abstract void AdjustScrollViewer(IScrollViewerAdapter viewer, Point currentPoint);

		public bool IsDragging { get; internal set; }

		public bool AutoBringIntoView { get; set; }

		public double DragStartThreshold { get; set; }

		public double ArrowVisibilityMinimumThreshold { get; set; }

		public Point DragCueOffset { get; set; }

		public DragDropOptions Options { get; set; }

		public event EventHandler<DragDropQueryEventArgs> DragQuery;

		public event EventHandler<DragDropQueryEventArgs> DropQuery;

		public event EventHandler<DragDropEventArgs> DragInfo;

		public event EventHandler<DragDropEventArgs> DropInfo;

		internal event EventHandler<DragArrowAdjustingEventArgs> DragArrowAdjusting;

		/// <summary>
		/// Set by OnDropPossible and cleared by NotifyPreviousApprovedDestination and Reset.
		/// </summary>
		internal virtual FrameworkElement LastApprovedDestination { get; set; }

		internal IList<IScrollViewerAdapter> ScrollViewersToAdjust
		{
			get
			{
				// Created on demand because OnAdjustingScrollViewers sets the list to null when
				// scrolling stops.
				if (scrollViewersToAdjust == null)
				{
					scrollViewersToAdjust = new List<IScrollViewerAdapter>();
				}
				return scrollViewersToAdjust;
			}
			set { scrollViewersToAdjust = value; }
		}

		protected Point PreviousScrollAdjustPosition { get; set; }
		protected DispatcherTimer ScrollViewerScrollTimer { get; set; }

		internal static DragDropProviderBase Create(bool enableNativeDrag, DragExecutionMode mode)
		{
			DragDropProviderBase result = null;
			// Silverlight mode uses DragDropProvider. Otherwise the native desktop provider is
			// used only when native drag is enabled, permissions exist and the app is not
			// browser-hosted; all other cases get the simulated WPF provider.
			if (mode == DragExecutionMode.Silverlight)
			{
				result = new DragDropProvider();
			}
			else if (enableNativeDrag && RadControl.HasPermissions() && !BrowserInteropHelper.IsBrowserHosted)
			{
				result = new DesktopDragDropProvider();
			}
			else
			{
				result = new WPFSimulatedDragDropProvider();                
			}

			return result;
		}

		public DragDropProviderBase()
		{
			// Initialize is virtual, so an override runs before the derived class's constructor
			// body.
			Initialize();
		}

		public virtual void InitDefaultThresholds()
		{
			// Used by the two-argument ArePointsNear; points count as near when both axis
			// distances are under 4.
			DragStartThreshold = 4;
			ArrowVisibilityMinimumThreshold = 60;
		}

		internal virtual void Initialize()
		{
			// In design mode nothing is set up, so Options and the scroll timer stay null.
			if (RadControl.IsInDesignMode)
			{
				return;
			}
			AutoBringIntoView = true;
			Options = GetDefaultOptions();
			InitDefaultThresholds();
			ScrollViewerScrollTimer = new DispatcherTimer() {Interval = TimeSpan.FromSeconds(0.02)};
			ScrollViewerScrollTimer.Tick += OnScrollViewerScrollTimerCompleted;
			ScrollViewersToAdjust = new List<IScrollViewerAdapter>();
		}

		protected virtual void RaiseDragInfo()
		{
			if (Options.Source != null)
			{
				DragDropEventArgs args = new DragDropEventArgs(RadDragAndDropManager.DragInfoEvent, Options.Source, Options);
				if (this.DragInfo != null)
				{
					this.DragInfo(this, args);
				}
			}
		}

		protected virtual DragDropQueryEventArgs RaiseDragQuery()
		{
			// Without a source, the shared EmptyArgs is returned and no listener is asked;
			// auto-drag runs only when DragQuery has subscribers.
			if (Options.Source != null)
			{
				DragDropQueryEventArgs args = new DragDropQueryEventArgs(RadDragAndDropManager.DragQueryEvent, Options.Source, Options);
				if (DragQuery != null)
				{
					DragQuery(this, args);
					HandleAutoDrag(args);
				}
				return args;
			}
			return DragDropQueryEventArgs.EmptyArgs;
		}

		protected virtual void HandleAutoDrag(DragDropQueryEventArgs args)
		{
			// When the source has AutoDrag set and no listener refused, the query is forced to
			// true. A snapshot image of the source becomes the cue, and its DataContext, or a
			// ContentControl's Content, becomes the payload, unless either is already set.
			if (CanStartAutoDrag(args.QueryResult, args.Options.Source))
			{
				args.QueryResult = true;
				if (args.Options.DragCue == null)
				{
					Image img = FrameworkElementToImageConverter.ToImage(args.Options.Source);
					img.Width = args.Options.Source.ActualWidth;
					img.Height = args.Options.Source.ActualHeight;
					args.Options.DragCue = img;
				}
				if (args.Options.Payload == null)
				{
					object dataContext = args.Options.Source.DataContext;
					if (dataContext == null && args.Options.Source is ContentControl)
					{
						dataContext = ((ContentControl)args.Options.Source).Content;
					}                    
					args.Options.Payload = dataContext;
				}
			}
		}

		private static bool CanStartAutoDrag(bool? queryResult, FrameworkElement source)
		{
			// A null result counts as allowed; only an explicit false blocks auto-drag.
			bool queryAllowed = (!queryResult.HasValue || (queryResult.HasValue && queryResult.Value));
			bool hasAutoDrag = source != null && source.GetValue(RadDragAndDropManager.AutoDragProperty) != null &&
							   (bool)source.GetValue(RadDragAndDropManager.AutoDragProperty);

			return queryAllowed && hasAutoDrag;
		}

		protected virtual void RaiseDropInfo()
		{
			if (Options.Destination != null)
			{
				DragDropEventArgs args = new DragDropEventArgs(RadDragAndDropManager.DropInfoEvent, Options.Destination, Options);
				if (this.DropInfo != null)
				{
					this.DropInfo(this, args);
				}
			}
		}

		protected virtual DragDropQueryEventArgs RaiseDropQuery()
		{
			if (Options.Destination != null)
			{
				// Each new drop query forgets the last not-approved destination; the args carry
				// Options.Source.
				LastNotApprovedDestination = null;
				DragDropQueryEventArgs args = new DragDropQueryEventArgs(RadDragAndDropManager.DropQueryEvent, Options.Source, Options);
				if (this.DropQuery != null)
				{
					this.DropQuery(this, args);
					HandleAutoDrag(args);
				}
				return args;
			}
			return DragDropQueryEventArgs.EmptyArgs;
		}

		protected virtual DragArrowAdjustingEventArgs RaiseDragArrowAdjusting(TransformGroup arrowTransformation)
		{
			DragArrowAdjustingEventArgs args = new DragArrowAdjustingEventArgs(RadDragAndDropManager.DragArrowAdjustingEvent, arrowTransformation);
			if (DragArrowAdjusting != null)
			{
				this.DragArrowAdjusting(this, args);
			}
			return args;
		}

		internal virtual DragDropOptions GetDefaultOptions()
		{
			return new DragDropOptions();
		}

		private void OnScrollViewerScrollTimerCompleted(object sender, EventArgs e)
		{
			OnAdjustingScrollViewers();
		}

		internal virtual void OnAdjustingScrollViewers()
		{
			// Scrolling continues only while dragging and while the drag point stays within 5
			// units of the last adjust position; otherwise the timer stops and the list is
			// dropped.
			if (IsDragging && ArePointsNear(PreviousScrollAdjustPosition, Options.CurrentDragPoint, 5) &&
				ScrollViewersToAdjust != null)
			{
				foreach (IScrollViewerAdapter adapter in ScrollViewersToAdjust)
				{
					this.AdjustScrollViewer(adapter, this.PreviousScrollAdjustPosition);
				}
			}
			else
			{
				ScrollViewerScrollTimer.Stop();
				ScrollViewersToAdjust = null;
			}
		}

		/// <summary>
		/// Scrolls when the pointer is inside a 40-unit band at any edge, by up to 20 units per
		/// call, scaled by depth. Example: p.Y=10 scrolls up by 20*(30/40)=15; with height 300,
		/// p.Y=290 scrolls down by 15.
		/// </summary>
		internal virtual void AdjustScrollViewer(IScrollViewerAdapter viewer, Point topLeftViewerPoint, Point currentPoint)
		{
			Point point = currentPoint;
			Point p = new Point(point.X - topLeftViewerPoint.X, point.Y - topLeftViewerPoint.Y);

			if (p.Y > 0 && p.Y < 40)
			{
				viewer.ScrollToVerticalOffset(viewer.VerticalOffset - 20*((40 - p.Y)/40));
			}
			if (p.Y > viewer.ActualHeight - 40 && p.Y < viewer.ActualHeight)
			{
				viewer.ScrollToVerticalOffset(viewer.VerticalOffset + 20 * ((40 - (viewer.ActualHeight - p.Y)) / 40));
			}

			if (p.X > 0 && p.X < 40)
			{
				viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset - 20 * ((40 - p.X) / 40));
			}
			if (p.X > viewer.ActualWidth - 40 && p.X < viewer.ActualWidth)
			{
				viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset + 20 * ((40 - (viewer.ActualWidth - p.X)) / 40));
			}
		}

		internal bool ArePointsNear(Point currentPoint, Point otherPoint)
		{
			return ArePointsNear(currentPoint, otherPoint, this.DragStartThreshold);
		}

		protected static bool ArePointsNear(Point currentPoint, Point mouseClickPoint, double threshold)
		{
			// Strict comparison on both axes: with threshold 4, a 3.9 difference is near but
			// exactly 4 is not.
			return Math.Abs(currentPoint.X - mouseClickPoint.X) < threshold && Math.Abs(currentPoint.Y - mouseClickPoint.Y) < threshold;
		}

		/// <summary>
		/// On each axis where the pointer has left the host, the cue is centred on that axis, and
		/// DragCueOffset is then subtracted. Example: host 200x100, drag at (-5,30), click (20,30),
		/// zero offset gives (100,30). A null or zero-size host gives (0,0).
		/// </summary>
		internal virtual Point GetRelativeDragCuePosition(Point relativeClickPoint, Point relativeDragPosition, FrameworkElement dragCueHost)
		{
			Point p = new Point();

			Point dragCueRelativePosition = relativeClickPoint;
			if (dragCueHost != null && dragCueHost.ActualHeight != 0 && dragCueHost.ActualWidth != 0)
			{
				if (relativeDragPosition.X < 0 || relativeDragPosition.X > dragCueHost.ActualWidth)
				{
					dragCueRelativePosition.X = dragCueHost.ActualWidth/2;
				}

				if (relativeDragPosition.Y < 0 || relativeDragPosition.Y > dragCueHost.ActualHeight)
				{
					dragCueRelativePosition.Y = dragCueHost.ActualHeight/2;
				}

				p.Y = dragCueRelativePosition.Y - DragCueOffset.Y;
				p.X = dragCueRelativePosition.X - DragCueOffset.X;

			}

			return p;
		}

		protected virtual void NotifyPreviousApprovedDestination()
		{
			// Raises DropImpossible to the last approved destination and to the source. If the
			// current destination differs, its info is raised again with the status from before.
			// The last approved destination is then cleared.
			if (LastApprovedDestination != null)
			{
				FrameworkElement prevDestination = Options.Destination;
				DragStatus prevStatus = Options.Status;
				Options.Status = DragStatus.DropImpossible;
				Options.Destination = LastApprovedDestination;
				RaiseDropInfo();
				RaiseDragInfo();
				Options.Destination = prevDestination;

				if (prevDestination != null && prevDestination != LastApprovedDestination)
				{
					Options.Status = prevStatus;
					RaiseDropInfo();
				}

				LastApprovedDestination = null;
			}
		}

		internal virtual void OnDropPossible()
		{
			// Moving straight from one approved destination to another first tells the old one the
			// drop left it.
			if (Options.Destination != LastApprovedDestination && LastApprovedDestination != null)
			{
				NotifyPreviousApprovedDestination();
			}
			LastApprovedDestination = Options.Destination;
		}

		internal virtual void OnDropImpossible()
		{
			FrameworkElement prevDestination = Options.Destination;
			// With no approved destination, the source and the not-approved destination are told
			// the drop is impossible; the current destination is restored afterwards.
			if (LastApprovedDestination != null)
			{
				NotifyPreviousApprovedDestination();
			}
			else
			{
				NotifySource();
				NotifyNotApprovedDestination();
			}
			Options.Destination = prevDestination;
		}

		public FrameworkElement LastNotApprovedDestination
		{
			get
			{
				if (lastNotApprovedDestination == null)
				{
					return null;
				}
				return lastNotApprovedDestination.Target as FrameworkElement;
			}
			set
			{
				lastNotApprovedDestination = new WeakReference(value);
			}
		}

		protected virtual void NotifyNotApprovedDestination()
		{
			// The first time a destination is seen, DropImpossible is raised for it. When the
			// destination changes, the event goes to the previous not-approved element and the
			// current one is remembered. When it is unchanged, nothing is raised.
			bool nullAssigned = false;
			if (Options.Destination != null && LastNotApprovedDestination == null)
			{
				LastNotApprovedDestination = Options.Destination;
				nullAssigned = true;
			}
			if (Options.Destination != LastNotApprovedDestination || nullAssigned)
			{
				DragStatus prevStatus = Options.Status;
				FrameworkElement prevDestination = Options.Destination;
				Options.Destination = LastNotApprovedDestination;
				Options.Status = DragStatus.DropImpossible;
				RaiseDropInfo();
				Options.Destination = prevDestination;
				LastNotApprovedDestination = Options.Destination;
				Options.Status = prevStatus;
			}
		}

		internal virtual void NotifySource()
		{
			// Status is only swapped for the event and restored, so the drag's real status is
			// unchanged.
			DragStatus prevStatus = Options.Status;
			Options.Status = DragStatus.DropImpossible;
			RaiseDragInfo();
			Options.Status = prevStatus;
		}

		internal virtual void Reset()
		{
			IsDragging = false;
			DragCueOffset = new Point();
			// Participating roots are cleared before Options is replaced with fresh defaults;
			// ResetCursor runs last.
			if (Options.ParticipatingVisualRoots != null)
			{
				Options.ParticipatingVisualRoots.Clear();
			}
			Options = GetDefaultOptions();
			if (ScrollViewersToAdjust != null)
			{
				ScrollViewersToAdjust.Clear();
			}
			LastApprovedDestination = null;
			ResetCursor();
		}

		internal abstract void SetCursor();
		internal abstract void ResetCursor();

		public abstract void Dispose();
	}
}
