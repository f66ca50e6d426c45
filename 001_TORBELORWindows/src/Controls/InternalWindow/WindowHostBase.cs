/*
 * Keeps one static list of all open window hosts, ordered back to front, with non-topmost hosts
 * before topmost ones. Open, BringToFront and Close insert, move and remove the host in that list,
 * and a host's index is its z-order. Drag, click and owner queries are forwarded to the draggable
 * window the host was set up with. Subclasses supply how the normal rectangle is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal abstract class WindowHostBase : IWindowHost, IDragAware, IClickAware
    {
        /// <summary>
        /// Shared by every host in the process; order is back to front, with topmost hosts at the
        /// end.
        /// </summary>
        private static IList<WindowHostBase> hosts = new List<WindowHostBase>();

        public int ZIndex
        {
            // Position in the shared list, or -1 when the host is not open.
            get { return hosts.IndexOf(this); }
        }

        internal static IList<WindowHostBase> Hosts
        {
            get { return hosts; }
        }

        internal static IEnumerable<WindowBase> Windows
        {
            // OfType also drops hosts whose window is null or is not a WindowBase.
            get { return hosts.Select(h => h.WindowBase).OfType<WindowBase>(); }
        }

        protected WindowBase WindowBase { get; private set; }
        protected IWindowDragAware DragableWindow { get; private set; }

        public bool IsRestrictedWhenMaximized
        {
            get { return this.WindowBase.PositionHelper.IsRestrictedWhenMaximized; }
        }

        public Rect RestrictedArea
        {
            get { return this.WindowBase.PositionHelper.RestrictedArea; }
        }
        public abstract bool ShouldActivateOnFocus { get; }

        public virtual void Setup(IWindowDragAware window)
        {
            this.DragableWindow = window;
            this.WindowBase = window as WindowBase;
        }

        public virtual void Open(bool isModal)
        {
            // A non-topmost host goes after the last non-topmost host, and a topmost one goes to
            // the end. From [A, B, T] with T topmost, a new non-topmost N gives [A, B, N, T].
            hosts.Insert(this.FindIndexToAdd(), this);
        }

        public virtual void BringToFront()
        {
            // The count from FindIndexToAdd includes this host, so subtracting one gives the last
            // slot of its group. From [A, B, T], bringing A forward: count 2, index 1; after
            // removing A the list is [B, T], and inserting gives [B, A, T].
            var visualIndex = this.FindIndexToAdd() - 1;
            var hostIndex = hosts.IndexOf(this);
            if (visualIndex != hostIndex)
            {
                hosts.RemoveAt(hostIndex);
                hosts.Insert(visualIndex, this);
            }
        }

        public virtual void Close()
        {
            hosts.Remove(this);
        }

        public void OnDragStart(Point globalMousePosition, bool isResize) {
            this.OnDragStarted();

            if (this.DragableWindow != null) {
                this.DragableWindow.OnDragStart(globalMousePosition, isResize);
            }
        }

        public void OnDragEnd(Point globalMousePosition, bool isCancel, bool isResize)
        {
            if (this.DragableWindow != null)
            {
                this.DragableWindow.OnDragEnd(globalMousePosition, isCancel, isResize);
            }
        }

        public Rect OnDragDelta(Point globalMousePosition, Rect initialRect, Rect destinationRect, bool isResize)
        {
            if (this.DragableWindow != null)
            {
                return this.DragableWindow.OnDragDelta(globalMousePosition, initialRect, destinationRect, isResize);
            }

            // With no draggable window, the proposed rectangle is accepted unchanged.
            return destinationRect;
        }

        public void OnRightMouseButtonUp() {
            if (this.DragableWindow != null) {
                this.DragableWindow.OnRightMouseButtonUp();
            }
        }

        public WindowStartupLocation GetWindowStartupLocation() {
            return this.DragableWindow.WindowStartupLocation;
        }

        public DependencyObject GetOwner()
        {
            return this.DragableWindow.GetOwner();
        }

        Rect IWindowHost.GetNormalSizeAndPosition()
        {
            return GetNormalSizeAndPosition();
        }

        protected abstract Rect GetNormalSizeAndPosition();

        bool IClickAware.ShouldSystemMenuOnRightClick() {
            return this.DragableWindow.ShouldSystemMenuOnRightClick();
        }

        /// <summary>
        /// Follows owners while they are draggable windows and returns the first one that is not,
        /// which may be null.
        /// </summary>
        protected static DependencyObject FindRootOwner(IWindowDragAware window)
        {
            var owner = window.GetOwner();
            while (owner is IWindowDragAware)
            {
                owner = ((IWindowDragAware)owner).GetOwner();
            }

            return owner;
        }

        /// <summary>
        /// Every drag start brings the host forward first.
        /// </summary>
        protected virtual void OnDragStarted() {
            this.BringToFront();
        }

        protected virtual int FindIndexToAdd() {
            if (!this.WindowBase.IsTopmost) {
                // Counts the leading non-topmost hosts, which marks where the topmost group
                // begins.
                return hosts.TakeWhile(h => !h.WindowBase.IsTopmost).Count();
            }

            return hosts.Count;
        }
    }
}
