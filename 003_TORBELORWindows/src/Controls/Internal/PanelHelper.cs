/*
 * Gives keyboard paging and scroll-into-view one entry point over the list's items panel. The
 * first time one is needed, it picks an IPanelKeyboardHelper that fits the panel type and caches
 * it. It turns data indexes into panel child indexes through GroupingHelper, and gives those
 * helpers the panel's children and sizes through IPanelHelper. MakeVisible is held in a queue
 * while canExecute returns false, and ResumeExecution runs the queued actions in order once it
 * returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class PanelHelper : IPanelHelper
    {
        private IScrollingInfo scrollingInfo;
        private IScrollingServiceCore scrollingServiceCore;
        private Func<Panel> getItemsPanel;
        /// <summary>
        /// Built on the first use of PanelInfo and never rebuilt, so it matches the panel returned
        /// at that moment.
        /// </summary>
        private IPanelKeyboardHelper panelInfo;

        private Func<bool> canExecute;
        /// <summary>
        /// Scroll actions held back while canExecute is false; ResumeExecution runs them first-in,
        /// first-out.
        /// </summary>
        private Queue<Action> callbacks;

        private GroupingHelper groupingHelper;

        public PanelHelper(GroupingHelper groupingHelper, Func<bool> canExecute, Func<Panel> getItemsPanel, IScrollingInfo scrollingInfo, IScrollingServiceCore scrollingServiceCore)
        {
            this.callbacks = new Queue<Action>();

            this.canExecute = canExecute;
            this.getItemsPanel = getItemsPanel;
            this.scrollingServiceCore = scrollingServiceCore;
            this.scrollingInfo = scrollingInfo;

            this.groupingHelper = groupingHelper;
        }

        private IPanelKeyboardHelper PanelInfo
        {
            get
            {
                if (this.panelInfo == null)
                {
                    this.panelInfo = this.GeneratePanelInfo(this.getItemsPanel());
                }

                return this.panelInfo;
            }
        }

        public double GetVerticalOffsetForTouch()
        {
            return this.PanelInfo.GetVerticalOffsetForTouch();
        }

        public double GetHorizontalOffsetForTouch()
        {
            return this.PanelInfo.GetHorizontalOffsetForTouch();
        }

        public bool ResumeExecution()
        {
            // Returns false and leaves the queue as it is while execution is blocked; otherwise
            // runs every queued action in order and returns true, even when the queue was empty.
            if (this.canExecute())
            {
                while (this.callbacks.Count > 0)
                {
                    this.callbacks.Dequeue()();
                }

                return true;
            }

            return false;
        }

        public int GetPageUpIndex(int fromIndex)
        {
            // The helper receives a panel child index, so while grouping the result counts
            // GroupItem containers, not data items.
            return this.PanelInfo.GetPageUpIndex(this.groupingHelper.CalculateChildrenIndex(fromIndex));
        }

        public int GetPageDownIndex(int fromIndex)
        {
            return this.PanelInfo.GetPageDownIndex(this.groupingHelper.CalculateChildrenIndex(fromIndex));
        }

        public void MakeVisible(int index)
        {
            this.ExecuteLazy(() =>
            {
                // Offsets are computed when the action runs, not when it is queued, so they use
                // the layout and scroll state of that moment.
                Point point = this.PanelInfo.GetOffsets(this.groupingHelper.CalculateChildrenIndex(index));

                // Both axes are set; StackPanelHelper returns the current offset for the axis it
                // does not move, so only one axis changes in that case.
                this.scrollingServiceCore.ScrollVertical(point.Y);
                this.scrollingServiceCore.ScrollHorizontal(point.X);
            });
        }

        private void ExecuteLazy(Action action)
        {
            if (!this.canExecute())
            {
                this.callbacks.Enqueue(action);
            }
            else
            {
                action();
            }
        }

        private IPanelKeyboardHelper GeneratePanelInfo(Panel panel)
        {
            // Stack panels get helpers that know their orientation, wrap panels get
            // WrapPanelHelper, and a panel that implements IPanelKeyboardHelper serves itself. Any
            // other panel, null included, falls back to a vertical StackPanelHelper without
            // content scrolling.
            StackPanel stackPanel = panel as StackPanel;

            if (stackPanel != null)
            {
                bool canContentScroll = false;

                // CanContentScroll is read from the ScrollViewer found by ParentOfType and fixed
                // into the helper when it is created.
                ScrollViewer scrollViewer = panel.ParentOfType<ScrollViewer>();
                if (scrollViewer != null)
                {
                    canContentScroll = ScrollViewer.GetCanContentScroll(scrollViewer);
                }

                return new StackPanelHelper(this, this.scrollingInfo, canContentScroll, stackPanel.Orientation);
            }

            VirtualizingStackPanel virtualizingStackPanel = panel as VirtualizingStackPanel;

            if (virtualizingStackPanel != null)
            {
                return new VirtualizingStackPanelHelper(this, this.scrollingInfo, virtualizingStackPanel.Orientation);
            }

            if (panel is RadWrapPanel || panel is WrapPanel)
            {
                return new WrapPanelHelper(this, this.scrollingInfo);
            }

            var keyboardInfo = panel as IPanelKeyboardHelper;

            if (keyboardInfo != null)
            {
                // A panel that implements IPanelKeyboardHelper gets this instance as its
                // PanelHelper so it can read children and sizes back.
                keyboardInfo.PanelHelper = this;
                return keyboardInfo;
            }

            return new StackPanelHelper(this, this.scrollingInfo, false, Orientation.Vertical);
        }

        IList IPanelHelper.Children
        {
            get
            {
                Panel panel = this.getItemsPanel();

                if (panel == null)
                {
                    return new object[] { };
                }

                return panel.Children;
            }
        }

        Size IPanelHelper.DesiredSizeAt(int index)
        {
            Panel panel = this.getItemsPanel();

            if (panel == null)
            {
                // An empty Size when there is no panel; otherwise the child's DesiredSize from its
                // last measure pass.
                return default(Size);
            }

            return panel.Children[index].DesiredSize;
        }

        double IPanelHelper.Width
        {
            get
            {
                Panel panel = this.getItemsPanel();

                if (panel == null)
                {
                    return 0;
                }

                return panel.DesiredSize.Width;
            }
        }

        double IPanelHelper.Height
        {
            get
            {
                Panel panel = this.getItemsPanel();

                if (panel == null)
                {
                    return 0;
                }

                return panel.DesiredSize.Height;
            }
        }

        Rect IPanelHelper.GetLayoutSlot(FrameworkElement item)
        {
            // The slot comes from the last arrange pass, in the panel's coordinates;
            // StackPanelHelper compares it with pixel scroll offsets.
            return LayoutInformation.GetLayoutSlot(item);
        }
    }
}
