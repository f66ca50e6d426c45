/*
 * A book that shows its items as pages, two side by side: the page at RightPageIndex on the right
 * and the one before it on the left. With FirstPagePosition Right the first page stands alone on
 * the right, so right pages have even indexes; with Left they have odd ones. A click on a page
 * (or a double click, per PageFlipMode) flips to the next pair from the right page and to the
 * previous pair from the left one, and so does, whatever PageFlipMode, a press on a page's fold
 * corner let go past the spine. The arrow, page, Home and End keys flip too while keyboard
 * navigation is on. Each flip raises PageFlipStarting and PageFlipCompleted for the page turned.
 * The mouse entering a page's outer corner on the FoldHintPosition side raises Fold, and leaving
 * it Unfold, except on hard pages, which flip without a fold.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.Book;

namespace TORBELOR.Windows.Controls
{
    public class RadBook : ItemsControl
    {
        /// <summary>
        /// The index of the page on the right of the open pair. CoerceRightPageIndex keeps it at
        /// the parity that FirstPagePosition sets and within the items, and any change re-lays the
        /// pages out through OnPagesLayoutChanged. It binds two-way by default, so a flip written
        /// back through SetCurrentValue reaches a bound source.
        /// </summary>
        public static readonly DependencyProperty RightPageIndexProperty =
            DependencyProperty.Register("RightPageIndex", typeof(int), typeof(RadBook), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPagesLayoutChanged, CoerceRightPageIndex));

        /// <summary>
        /// Changing this swaps which parity counts as a right page, so its callback coerces
        /// RightPageIndex again before laying the pages out.
        /// </summary>
        public static readonly DependencyProperty FirstPagePositionProperty =
            DependencyProperty.Register("FirstPagePosition", typeof(PagePosition), typeof(RadBook), new PropertyMetadata(PagePosition.Right, OnFirstPagePositionChanged));

        /// <summary>
        /// Picks the top or bottom corners for both the fold hint and the corner that counts for a
        /// drag; see IsInFoldCorner.
        /// </summary>
        public static readonly DependencyProperty FoldHintPositionProperty =
            DependencyProperty.Register("FoldHintPosition", typeof(FoldHintPosition), typeof(RadBook), new PropertyMetadata(FoldHintPosition.Bottom));

        /// <summary>
        /// Hardness is read by IsHardPage on each mouse move, and a change also re-lays the pages
        /// out.
        /// </summary>
        public static readonly DependencyProperty HardPagesProperty =
            DependencyProperty.Register("HardPages", typeof(HardPages), typeof(RadBook), new PropertyMetadata(HardPages.None, OnPagesLayoutChanged));

        public static readonly DependencyProperty IsKeyboardNavigationEnabledProperty =
            DependencyProperty.Register("IsKeyboardNavigationEnabled", typeof(bool), typeof(RadBook), new PropertyMetadata(true));

        /// <summary>
        /// Read by UpdatePages: pages out of sight are Collapsed when true and Hidden when false.
        /// </summary>
        public static readonly DependencyProperty IsVirtualizingProperty =
            DependencyProperty.Register("IsVirtualizing", typeof(bool), typeof(RadBook), new PropertyMetadata(true, OnPagesLayoutChanged));

        /// <summary>
        /// OnPageClicked flips on one click for SingleClick and on two for DoubleClick; any other
        /// value lets no click flip, leaving only a corner drag.
        /// </summary>
        public static readonly DependencyProperty PageFlipModeProperty =
            DependencyProperty.Register("PageFlipMode", typeof(PageFlipMode), typeof(RadBook), new PropertyMetadata(PageFlipMode.SingleClick));

        /// <summary>
        /// Never shows no fold; OnPageEnter folds the page wherever the mouse is on it; any other
        /// value folds only inside the corner.
        /// </summary>
        public static readonly DependencyProperty ShowPageFoldProperty =
            DependencyProperty.Register("ShowPageFold", typeof(PageFoldVisibility), typeof(RadBook), new PropertyMetadata(PageFoldVisibility.OnFoldEnter));

        /// <summary>
        /// Raised on the page being turned, just before RightPageIndex changes; it bubbles up to
        /// the book.
        /// </summary>
        public static readonly RoutedEvent PageFlipStartingEvent =
            EventManager.RegisterRoutedEvent("PageFlipStarting", RoutingStrategy.Bubble, typeof(EventHandler<PageFlipEventArgs>), typeof(RadBook));

        /// <summary>
        /// Raised on the same page right after RightPageIndex has changed.
        /// </summary>
        public static readonly RoutedEvent PageFlipCompletedEvent =
            EventManager.RegisterRoutedEvent("PageFlipCompleted", RoutingStrategy.Bubble, typeof(EventHandler<PageFlipEventArgs>), typeof(RadBook));

        /// <summary>
        /// Raised on a page when it takes a fold position, carrying that position.
        /// </summary>
        public static readonly RoutedEvent FoldEvent =
            EventManager.RegisterRoutedEvent("Fold", RoutingStrategy.Bubble, typeof(EventHandler<FoldEventArgs>), typeof(RadBook));

        /// <summary>
        /// Raised on a page when it leaves a fold position, carrying the position it had.
        /// </summary>
        public static readonly RoutedEvent UnfoldEvent =
            EventManager.RegisterRoutedEvent("Unfold", RoutingStrategy.Bubble, typeof(EventHandler<FoldEventArgs>), typeof(RadBook));

        // The share of a page's width and height that counts as its corner.
        private const double CornerSize = 0.2;

        static RadBook()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBook), new FrameworkPropertyMetadata(typeof(RadBook)));
        }

        public RadBook()
        {
            // Containers may not exist yet when items change, and UpdatePages skips those without
            // one, so the layout is redone once the generator has produced them.
            this.ItemContainerGenerator.StatusChanged += (s, e) => this.UpdatePages();
        }

        public event EventHandler<PageFlipEventArgs> PageFlipStarting
        {
            add { this.AddHandler(PageFlipStartingEvent, value); }
            remove { this.RemoveHandler(PageFlipStartingEvent, value); }
        }

        public event EventHandler<PageFlipEventArgs> PageFlipCompleted
        {
            add { this.AddHandler(PageFlipCompletedEvent, value); }
            remove { this.RemoveHandler(PageFlipCompletedEvent, value); }
        }

        public event EventHandler<FoldEventArgs> Fold
        {
            add { this.AddHandler(FoldEvent, value); }
            remove { this.RemoveHandler(FoldEvent, value); }
        }

        public event EventHandler<FoldEventArgs> Unfold
        {
            add { this.AddHandler(UnfoldEvent, value); }
            remove { this.RemoveHandler(UnfoldEvent, value); }
        }

        public int RightPageIndex
        {
            get { return (int)this.GetValue(RightPageIndexProperty); }
            set { this.SetValue(RightPageIndexProperty, value); }
        }

        public PagePosition FirstPagePosition
        {
            get { return (PagePosition)this.GetValue(FirstPagePositionProperty); }
            set { this.SetValue(FirstPagePositionProperty, value); }
        }

        public FoldHintPosition FoldHintPosition
        {
            get { return (FoldHintPosition)this.GetValue(FoldHintPositionProperty); }
            set { this.SetValue(FoldHintPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets which pages are hard; with Custom, each item's IsHardPaper says.
        /// </summary>
        public HardPages HardPages
        {
            get { return (HardPages)this.GetValue(HardPagesProperty); }
            set { this.SetValue(HardPagesProperty, value); }
        }

        public bool IsKeyboardNavigationEnabled
        {
            get { return (bool)this.GetValue(IsKeyboardNavigationEnabledProperty); }
            set { this.SetValue(IsKeyboardNavigationEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the pages out of sight are left out of the layout (collapsed)
        /// rather than kept in it hidden.
        /// </summary>
        public bool IsVirtualizing
        {
            get { return (bool)this.GetValue(IsVirtualizingProperty); }
            set { this.SetValue(IsVirtualizingProperty, value); }
        }

        public PageFlipMode PageFlipMode
        {
            get { return (PageFlipMode)this.GetValue(PageFlipModeProperty); }
            set { this.SetValue(PageFlipModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets when a page shows its fold: when the mouse enters its corner, or the page itself, or never.
        /// </summary>
        public PageFoldVisibility ShowPageFold
        {
            get { return (PageFoldVisibility)this.GetValue(ShowPageFoldProperty); }
            set { this.SetValue(ShowPageFoldProperty, value); }
        }

        /// <summary>
        /// Tells OnPageMouseMove whether a page may show a fold; page.Index is the one UpdatePages
        /// last set.
        /// </summary>
        internal bool IsHardPage(RadBookItem page)
        {
            switch (this.HardPages)
            {
                case HardPages.All:
                    return true;
                case HardPages.First:
                    return page.Index == 0;
                case HardPages.Last:
                    return page.Index == this.Items.Count - 1;
                case HardPages.None:
                case HardPages.FirstAndLast:
                    return page.Index == 0 || page.Index == this.Items.Count - 1;
                case HardPages.Custom:
                    return page.IsHardPaper;
                default:
                    return false;
            }
        }

        internal void OnPageClicked(RadBookItem page, MouseButtonEventArgs e)
        {
            // Maps the flip mode to the click count that flips. With DoubleClick, the first press
            // (ClickCount 1) does not match, so it may still start a corner drag through the
            // branch below.
            int clicks = this.PageFlipMode == PageFlipMode.SingleClick ? 1 : this.PageFlipMode == PageFlipMode.DoubleClick ? 2 : 0;
            if (clicks != 0 && e.ClickCount == clicks)
            {
                // A right page flips forward and a left page back.
                this.Navigate(page.Position == PagePosition.Right ? PageToNavigateTo.Next : PageToNavigateTo.Previous);
                e.Handled = true;
            }
            else if (this.IsInFoldCorner(page, e.GetPosition(page)))
            {
                // The page is dragged by its fold corner until the button is let go (OnPageDropped).
                page.CaptureMouse();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Position is relative to the page. A right page must be let go left of its own left edge,
        /// across the spine (X &lt; 0); a left page right of its right edge (X &gt; ActualWidth).
        /// Dropped anywhere else, nothing flips.
        /// </summary>
        internal void OnPageDropped(RadBookItem page, Point position)
        {
            if (page.Position == PagePosition.Right ? position.X < 0 : position.X > page.ActualWidth)
            {
                this.Navigate(page.Position == PagePosition.Right ? PageToNavigateTo.Next : PageToNavigateTo.Previous);
            }
        }

        internal void OnPageMouseMove(RadBookItem page, Point position)
        {
            // Without a reason to fold, None is passed on, so a fold already shown is cleared and
            // Unfold raised.
            FoldPosition fold = FoldPosition.None;
            if (this.ShowPageFold != PageFoldVisibility.Never && !this.IsHardPage(page))
            {
                if (this.IsInFoldCorner(page, position) || this.ShowPageFold == PageFoldVisibility.OnPageEnter)
                {
                    // The fold sits on the page's outer side: right for a right page, left for a
                    // left one, at the top or bottom by FoldHintPosition.
                    fold = this.FoldHintPosition == FoldHintPosition.Top
                        ? (page.Position == PagePosition.Right ? FoldPosition.TopRight : FoldPosition.TopLeft)
                        : (page.Position == PagePosition.Right ? FoldPosition.BottomRight : FoldPosition.BottomLeft);
                }
            }

            this.SetFold(page, fold);
        }

        internal bool IsInFoldCorner(RadBookItem page, Point position)
        {
            // Both tests must hold. Example: a right page 500 wide and 600 high with a Bottom hint
            // has its corner where X >= 400 and Y >= 480; a left page's corner is X <= 100.
            return (page.Position == PagePosition.Right ? position.X >= page.ActualWidth * (1 - CornerSize) : position.X <= page.ActualWidth * CornerSize)
                && (this.FoldHintPosition == FoldHintPosition.Top ? position.Y <= page.ActualHeight * CornerSize : position.Y >= page.ActualHeight * (1 - CornerSize));
        }

        internal void SetFold(RadBookItem page, FoldPosition fold)
        {
            // No events are raised when the fold does not change, so mouse moves inside one corner
            // raise Fold just once.
            if (page.Fold == fold)
            {
                return;
            }

            if (page.Fold != FoldPosition.None)
            {
                // Unfold for the old position is raised before the new one is stored and
                // announced, so a handler never sees two folds at once.
                page.RaiseEvent(new FoldEventArgs(page, page.Fold, UnfoldEvent));
            }

            page.Fold = fold;
            if (fold != FoldPosition.None)
            {
                page.RaiseEvent(new FoldEventArgs(page, fold, FoldEvent));
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadBookItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadBookItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // ParentBook is what lets the page pass its clicks, drags and mouse moves to this
            // book.
            base.PrepareContainerForItemOverride(element, item);
            ((RadBookItem)element).ParentBook = this;
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // The item count sets the highest right index, so the index is coerced before
            // UpdatePages lays the pages out with it.
            this.CoerceValue(RightPageIndexProperty);
            this.UpdatePages();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled by the base or a child, and all keys while navigation is off,
            // are left alone.
            if (e.Handled || !this.IsKeyboardNavigationEnabled)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Left:
                case Key.PageUp:
                    this.Navigate(PageToNavigateTo.Previous);
                    break;
                case Key.Right:
                case Key.PageDown:
                    this.Navigate(PageToNavigateTo.Next);
                    break;
                case Key.Home:
                    this.Navigate(PageToNavigateTo.First);
                    break;
                case Key.End:
                    this.Navigate(PageToNavigateTo.Last);
                    break;
                default:
                    // Other keys return here so that e.Handled stays false for them.
                    return;
            }

            e.Handled = true;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadBookAutomationPeer(this);
        }

        private static object CoerceRightPageIndex(DependencyObject d, object baseValue)
        {
            // The value passed in may be any int, including one from Navigate beyond either end.
            RadBook book = (RadBook)d;
            // A right page's index is even when the first page stands on the right, odd otherwise;
            // the last pair is the one that holds the last page.
            int parity = book.FirstPagePosition == PagePosition.Right ? 0 : 1;
            // With no items, last is 0, which gives index 0 for a first page on the right and 1
            // for one on the left.
            int last = Math.Max(book.Items.Count - 1, 0);
            // Example: 5 items (last 4). With Right (parity 0), max is 4. With Left (parity 1),
            // max is 5, so page 4 stands alone on the left.
            int max = last % 2 == parity ? last : last + 1;
            // Clamps to the range from the first right index to max, before fixing the parity.
            int index = Math.Max(parity, Math.Min((int)baseValue, max));
            // An index of the other parity moves up to the next right index; it cannot pass max,
            // which already has the right parity. Example: with Right and 5 items, 3 becomes 4 and
            // 7 becomes 4.
            return index % 2 == parity ? index : index + 1;
        }

        private static void OnFirstPagePositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // After the coercion, the layout is redone here as well, for when the coerced value is
            // the same as before.
            d.CoerceValue(RightPageIndexProperty);
            ((RadBook)d).UpdatePages();
        }

        private static void OnPagesLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadBook)d).UpdatePages();
        }

        /// <summary>
        /// Every flip, by mouse or key, comes here; only a real change of RightPageIndex raises the
        /// flip events.
        /// </summary>
        private void Navigate(PageToNavigateTo target)
        {
            int rightPageIndex = this.RightPageIndex;
            int newIndex;
            switch (target)
            {
                case PageToNavigateTo.First:
                    // First and Last rely on coercion: 0 becomes the first right index (1 when the
                    // first page is on the left), and the item count becomes the last one.
                    newIndex = 0;
                    break;
                case PageToNavigateTo.Previous:
                    newIndex = rightPageIndex - 2;
                    break;
                case PageToNavigateTo.Next:
                    newIndex = rightPageIndex + 2;
                    break;
                default:
                    newIndex = this.Items.Count;
                    break;
            }

            // Example: 5 items with Right, at 4: Next gives 6, coerced back to 4, so nothing
            // happens at the end.
            newIndex = (int)CoerceRightPageIndex(this, newIndex);
            if (newIndex == rightPageIndex)
            {
                return;
            }

            // The page turned is the right page going forward and the left page going back.
            RadBookItem page = this.ItemContainerGenerator.ContainerFromIndex(newIndex > rightPageIndex ? rightPageIndex : rightPageIndex - 1) as RadBookItem;
            // A page with no generated container turns without events, but the index still
            // changes.
            if (page != null)
            {
                // The fold is cleared first, so Unfold is raised before PageFlipStarting.
                this.SetFold(page, FoldPosition.None);
                page.RaiseEvent(new PageFlipEventArgs(page, page, PageFlipStartingEvent));
            }

            // SetCurrentValue keeps any binding on RightPageIndex in place, and the change re-lays
            // the pages out through OnPagesLayoutChanged.
            this.SetCurrentValue(RightPageIndexProperty, newIndex);
            if (page != null)
            {
                page.RaiseEvent(new PageFlipEventArgs(page, page, PageFlipCompletedEvent));
            }
        }

        private void UpdatePages()
        {
            // Runs after every change to the index, the items, the hard pages or the virtualizing
            // setting, and when the generator's status changes.
            int rightPageIndex = this.RightPageIndex;
            for (int i = 0; i < this.Items.Count; i++)
            {
                RadBookItem page = this.ItemContainerGenerator.ContainerFromIndex(i) as RadBookItem;
                if (page == null)
                {
                    continue;
                }

                page.Index = i;
                // A page takes the right side when its index has the parity of RightPageIndex; the
                // template is expected to place right pages in column 1.
                page.Position = (i % 2 == rightPageIndex % 2) ? PagePosition.Right : PagePosition.Left;
                Grid.SetColumn(page, page.Position == PagePosition.Right ? 1 : 0);
                // Only the open pair is shown. Example: with right index 5 and 5 items, only page
                // 4 shows, because no item 5 exists.
                bool isShown = i == rightPageIndex || i == rightPageIndex - 1;
                page.Visibility = isShown ? Visibility.Visible : (this.IsVirtualizing ? Visibility.Collapsed : Visibility.Hidden);
            }
        }
    }
}
