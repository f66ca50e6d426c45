/*
 * Shows the crumbs of an owning RadBreadcrumb as a row of RadBreadcrumbBarItem containers, and
 * keeps that breadcrumb's Path text in step as containers are prepared and cleared. The first
 * prepared item becomes the root container. When the row gets too wide, crumbs from the left are
 * collapsed and copied into a dropdown overflow item kept at index 0. Each arrange pass first
 * applies any selection the breadcrumb put off until containers existed, and then decides whether
 * to hide more crumbs or bring hidden ones back. The HidenItems stack records what was hidden, so
 * crumbs come back in the reverse of the order they were hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Data;
using Binding=System.Windows.Data.Binding;
using Control=System.Windows.Controls.Control;
using Style=System.Windows.Style;

namespace TORBELOR.Windows.Controls.Breadcrumb
{
    /// <summary>
    /// This is a control that presents the inner items inside an RadBreadcrumb. In this sense it is really similar
    /// to TabControl.Although this is not the only scenatio for use.
    /// <see cref="TORBELOR.Windows.Controls.Breadcrumb.RadBreadcrumbBar"/>
    /// </summary>
    [Themable]
    public class RadBreadcrumbBar : HeaderedItemsControl, IThemable
    {
        /// <summary>
        /// While false, prepared and cleared containers leave ParentBreadcrumb.Path alone;
        /// CreateOverflowItem clears it around inserting the overflow item so its text never joins
        /// the path.
        /// </summary>
        private bool changePath = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TORBELOR.Windows.Controls.Breadcrumb.RadBreadcrumbBar"/> class.
        /// </summary>
        public RadBreadcrumbBar()
        {
            TORBELORLicense.Verify(this);
            // The stack must exist before the first arrange pass, because CheckForOverflow reads
            // its Count.
            HidenItems = new Stack<BreadcrumbHiddenItem>();
        }

        /// <summary>
        /// Dropdown entry that holds the crumbs hidden for lack of width. Once created it sits at
        /// index 0 of Items and is its own container.
        /// </summary>
        internal RadBreadcrumbBarItem OverflowItem { get; set; }

        /// <summary>
        /// Crumbs hidden by TryToHideItems, most recent on top. Each entry keeps the width it freed
        /// and its index in Items, so TryToShowItems can tell whether it fits again and can find
        /// its container.
        /// </summary>
        internal Stack<BreadcrumbHiddenItem> HidenItems { get; set; }
        /// <summary>
        /// Owner that supplies the paths, templates, styles and separator this bar reads; the bar
        /// also writes Path, RootContainer and the current item back to it.
        /// </summary>
        internal RadBreadcrumb ParentBreadcrumb { get; set; }
        internal bool IsClearingItems { get; set; }

        static RadBreadcrumbBar()
        {
            // Tells the framework to look up the default style keyed by this type rather than the
            // HeaderedItemsControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBreadcrumbBar), new FrameworkPropertyMetadata(typeof(RadBreadcrumbBar)));
        }

        /// <summary>
        /// This method is used to reload current theme for this control. If you have overriden the Default Style Key you have to reapply
        /// your style within the implementation of this method.
        /// </summary>
        public void ResetTheme()
        {
            // Swaps the default style key for one built from the theme StyleManager reports for
            // this control.
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) 
        /// call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (ParentBreadcrumb == null)
            {
                return;
            }
            // Containers follow the owner's styling rather than any set on the bar itself.
            this.ItemContainerStyle = ParentBreadcrumb.ItemContainerStyle;
            this.ItemContainerStyleSelector = ParentBreadcrumb.ItemContainerStyleSelector;
        }

        internal void CheckForOverflow(double availableWidth)
        {
            // Fixed 15 plus the owner's image width is kept free of crumbs. With ImageWidth 16 the
            // offset is 31, so 300 of available width leaves 269 for crumbs.
            var offset = 15 + ParentBreadcrumb.ImageWidth;
            // The overflow item is subtracted from the count below so that it never counts as a
            // crumb.
            var staticItems = (OverflowItem != null && OverflowItem.Visibility == Visibility.Visible) ? 1 : 0;

            var items = this.GetContainers<RadBreadcrumbBarItem>().Where(bi => bi != null && bi.Visibility == Visibility.Visible);

            var visibleItemsCount = items.Count() - staticItems;
            // Uses the larger of the bar's own measured width and the sum of visible containers'
            // widths. Example: 300 against the 269 budget from above means crumbs must be hidden.
            var desiredWidth = Math.Max(this.DesiredSize.Width, items.Sum(v => v.DesiredSize.Width));

            // Hiding needs at least two visible crumbs and a real width; a zero width (not yet
            // laid out) never hides anything, but can still trigger showing.
            if (visibleItemsCount > 1 && desiredWidth > availableWidth - offset && availableWidth > 0)
            {
                this.TryToHideItems(desiredWidth, offset, availableWidth);
            }
            else if (this.HidenItems.Count > 0)
            {
                this.TryToShowItems(desiredWidth, offset, availableWidth, visibleItemsCount);
            }

            // An emptied overflow item is collapsed unless it is also the root container.
            if (OverflowItem != null && OverflowItem.Items.Count == 0 && OverflowItem != ParentBreadcrumb.RootContainer)
            {
                OverflowItem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes an entry from the overflow dropdown. The entry is either the item itself or a
        /// RadBreadcrumbItem whose Header is that item.
        /// </summary>
        internal void SafelyRemoveItemFromOverflow(object item)
        {
            if (item == null || OverflowItem == null)
            {
                return;
            }
            object itemToRemove = null;

            //need to check for nested items
            if (!OverflowItem.Items.Contains(item))
            {
                itemToRemove = this.CheckForNestedItems(item);
            }
            else
            {
                itemToRemove = item;
            }

            // The removal is posted to the dispatcher instead of running inside the current call,
            // which may be during arrange. By the time it runs the overflow item may have been
            // cleared, hence the second null check.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if(OverflowItem == null)
                {
                    return;
                }

                OverflowItem.Items.Remove(itemToRemove);
            }));
        }

        internal virtual void SetDefaultStyleKey()
        {
            // Builds a theme-specific key from the current StyleManager theme, so a theme change
            // picks up a different style.
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(RadBreadcrumbBar));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadBreadcrumbBar));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadBreadcrumbBarItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // RadBreadcrumbBarItem instances, the overflow item included, are used as their own
            // containers; every other item gets a new container.
            return item is RadBreadcrumbBarItem;
        }

        /// <summary>
        /// Order matters here: bindings first, so TextModePath exists; then the root container is
        /// set up for the first item; then FullPath is computed, which walks from that root; only
        /// then is the text appended to the owner's Path.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            var container = element as RadBreadcrumbBarItem;
            if (container == null)
            {
                return;
            }

            this.SetBindings(item, container);

            container.IsLinearMode = ParentBreadcrumb.IsLinearMode;
            container.ParentBreadcrumbBar = this;
            container.ParentBreadcrumb = ParentBreadcrumb;

            container.VerifyType(RadBreadcrumbItemType.BarItem);
            // Only the first item added to the bar is treated as the root.
            if (this.Items.Count == 1)
            {
                this.InitializeRootContainer(item, container);
            }

            container.FullPath = this.GetFullPath(container);

            // The overflow item fills its Items directly, so its style must not set ItemsSource.
            if (container.IsOverflow)
            {
                container.Style = ModifyRootStyle(container.Style);
            }
            this.TryToVerifyMemberPaths(container);

            this.AddToPath(container);
        }

        /// <summary>
        /// The root and overflow containers had entries added directly to Items, so those are
        /// cleared and the owner's reference is dropped. Other containers just let go of their
        /// ItemsSource. In all cases the container's text is then trimmed from the end of Path.
        /// </summary>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);
            var container = element as RadBreadcrumbBarItem;
            if (container != null)
            {
                if (container.ParentBreadcrumb != null && container.ParentBreadcrumb.RootContainer == container)
                {
                    container.Items.Clear();
                    container.ParentBreadcrumb.RootContainer = null;
                }
                else if (container.ParentBreadcrumbBar != null && container.ParentBreadcrumbBar.OverflowItem == container)
                {
                    container.Items.Clear();
                    container.ParentBreadcrumbBar.OverflowItem = null;
                }
                else
                {
                    container.ItemsSource = null;
                }
            }
            RemoveFromPath(element as RadBreadcrumbBarItem);
        }


      /// <summary>
      /// Delayed selection runs before the overflow check, so the width decision sees the crumbs
      /// that selection produces.
      /// </summary>
      protected override Size ArrangeOverride(Size finalSize)
        {
            this.ChechForDelayedItemSelection();
            this.CheckForOverflow(finalSize.Width);
            return base.ArrangeOverride(finalSize);
        }

        #region override automationpeer

        /// <summary>
        /// Prepares the automation Peer for the RadBreadcrumbBar.
        /// </summary>
        /// <returns>An instance of the <see cref="TORBELOR.Windows.Automation.Peers.RadBreadcrumbBarAutomationPeer"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadBreadcrumbBarAutomationPeer(this);
        }

        #endregion //override automationpeer

        /// <summary>
        /// Strings and boxed structs count as primitive. Such items have no properties to bind to
        /// and are shown through ToString.
        /// </summary>
        private static bool IsPrimitiveType(object item)
        {
            return item is string || item is ValueType;
        }

        /// <summary>
        /// Copies a style and every style it is based on, dropping any setter of ItemsSource. WPF
        /// refuses changes to Items while ItemsSource is in use, so the copy can carry this drop
        /// down the whole BasedOn chain. Triggers and Resources are shared with the original, not
        /// copied. A null style ends the recursion.
        /// </summary>
        private static Style ModifyRootStyle(Style style)
        {
            if (style == null)
            {
                return null;
            }
            var newStyle = new Style {TargetType = style.TargetType, Resources = style.Resources, BasedOn = ModifyRootStyle(style.BasedOn)};
            foreach (TriggerBase trigger in style.Triggers)
            {
                newStyle.Triggers.Add(trigger);
            }
            foreach (Setter setter in style.Setters)
            {
                if(setter.Property.Equals(ItemsControl.ItemsSourceProperty))
                {
                    continue;
                }
                newStyle.Setters.Add(setter);
            }
            return newStyle;
        }
        
        /// <summary>
        /// Walks from the root item down the chain of SelectedItem values, joining each container's
        /// TextModePath with PathSeparator. For example, C: then Users with separator \ gives
        /// C:\Users. Without a root container the result is empty.
        /// </summary>
        private string GetFullPath(RadBreadcrumbBarItem container)
        {
            var pathBuilder = new System.Text.StringBuilder();
            object crumb = null;

            if (ParentBreadcrumb.RootContainer != null)
            {
                crumb = ItemContainerGenerator.ItemFromContainer(ParentBreadcrumb.RootContainer);
            }
            
            while(crumb != null)
            {
                var crumbItem = ItemContainerGenerator.ContainerFromItem(crumb) as RadBreadcrumbBarItem;
                if(!string.IsNullOrEmpty(pathBuilder.ToString()))
                {
                    pathBuilder.Append(ParentBreadcrumb.PathSeparator);
                }
                
                if(crumbItem != null)
                {
                    // A container whose SelectedItem is its own item would loop forever, so the
                    // walk stops there.
                    if (crumb == crumbItem.SelectedItem)
                    {
                        break;
                    }

                    crumb = crumbItem.SelectedItem;
                    pathBuilder.Append(crumbItem.TextModePath);
                }
                else
                {
                    // When the chain reaches an item that has no container yet, the text of the
                    // container being prepared ends the path.
                    pathBuilder.Append(container.TextModePath);
                    return pathBuilder.ToString();
                }
            }

            return pathBuilder.ToString();
        }

        private void TryToShowItems(double desiredWidth, double offset, double availableWidth, int visibleItemsCount)
        {
            if (OverflowItem == null)
            {
                CreateOverflowItem();
            }

            // GetFirstItemForShowing first discards entries whose containers no longer exist, so
            // the loop starts on one that can be shown.
            var currentItem = GetFirstItemForShowing(HidenItems.Peek());            
            
            // Entries are restored while they fit. Example: at 200 wide against a 269 budget, a 60
            // wide entry makes 260 and is shown; a following 50 would make 310 and stops the loop.
            // With no visible crumbs left, one entry is restored even if it doesn't fit.
            while (HidenItems.Count > 0 && (visibleItemsCount < 1 || desiredWidth + currentItem.VisibleWidth <= availableWidth - offset))
            {
                currentItem = HidenItems.Pop();
                if (currentItem != null)
                {
                    var container = ItemContainerGenerator.ContainerFromIndex(currentItem.Index) as RadBreadcrumbBarItem;
                    if (container != null)
                    {
                        container.Visibility = Visibility.Visible;
                        visibleItemsCount++;
                    }
                    desiredWidth += currentItem.VisibleWidth;
                    SafelyRemoveItemFromOverflow(currentItem.Item);
                }
                if(HidenItems.Count > 0)
                {
                    // Peeks at the next entry, after dropping any stale ones, so the next loop
                    // test uses its width.
                    currentItem = GetFirstItemForShowing(HidenItems.Peek());
                }
            }
        }

        private void TryToHideItems(double desiredWidth, double offset, double availableWidth)
        {
            if (OverflowItem == null)
            {
                CreateOverflowItem();
            }

            // Hides crumbs from the left, one at a time, until the remaining width fits the budget
            // or no candidate is left.
            for (RadBreadcrumbBarItem container = GetFirstVisibleItem(); desiredWidth > availableWidth - offset && container != null; container = GetFirstVisibleItem())
            {
                // Not-yet-arranged containers report an ActualWidth of 0, so the measured width
                // stands in.
                var width = container.ActualWidth == 0 ? container.DesiredSize.Width : container.ActualWidth;
                var item = ItemContainerGenerator.ItemFromContainer(container);

                OverflowItem.Visibility = Visibility.Visible;

                desiredWidth -= width;
                HidenItems.Push(new BreadcrumbHiddenItem
                {
                    VisibleWidth = width,
                    Item = item,
                    Index = Items.IndexOf(ItemContainerGenerator.ItemFromContainer(container))
                });

                // Inserting at 0 puts the most recently hidden crumb first in the dropdown.
                OverflowItem.Items.Insert(0, item);
                container.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Pops, and removes from the overflow, every top-of-stack entry whose index no longer maps
        /// to a container. Returns the first entry that still does, or null when the stack runs
        /// empty.
        /// </summary>
        private BreadcrumbHiddenItem GetFirstItemForShowing(BreadcrumbHiddenItem lastContainer)
        {
            var container = ItemContainerGenerator.ContainerFromIndex(lastContainer.Index) as RadBreadcrumbBarItem;
            while (container == null)
            {
                lastContainer = HidenItems.Pop();
                SafelyRemoveItemFromOverflow(lastContainer.Item);
                if(HidenItems.Count == 0)
                {
                    return null;
                }
                lastContainer = HidenItems.Peek();
                container = ItemContainerGenerator.ContainerFromIndex(lastContainer.Index) as RadBreadcrumbBarItem;
            }
            return lastContainer;
        }

        private RadBreadcrumbBarItem GetFirstVisibleItem()
        {
            // Starts at 1 and stops before the last item, so the entry at index 0 (the overflow
            // item once created) and the final, current crumb are never hidden. Items with the
            // button part hidden, such as the overflow item, are skipped as well.
            for (var i = 1; i < Items.Count - 1; i++)
            {
                var item = ItemContainerGenerator.ContainerFromIndex(i) as RadBreadcrumbBarItem;
                if (item != null && item.Visibility == Visibility.Visible && !item.IsButtonPartHidden)
                {
                    return item; 
                }
            }
            return null;
        }

        private void CreateOverflowItem()
        {
            if(ParentBreadcrumb != null)
            {
                // IsButtonPartHidden keeps GetFirstVisibleItem from ever picking the overflow
                // item.
                OverflowItem = new RadBreadcrumbBarItem {IsButtonPartHidden = true};
                OverflowItem.SplitButtonStyle = ParentBreadcrumb.OverflowButtonStyle;
            }
            else
            {
                OverflowItem = new RadBreadcrumbBarItem {IsButtonPartHidden = true};
            }

            OverflowItem.IsOverflow = true;
            OverflowItem.ItemContainerStyle = ItemContainerStyle;
            OverflowItem.ItemContainerStyleSelector = ItemContainerStyleSelector;

            // The dropdown lists bar items as children, so it takes the child template of a
            // hierarchical ItemTemplate when there is one.
            var template = ItemTemplate as HierarchicalDataTemplate;
            if(template != null && template.ItemTemplate != null)
            {
                OverflowItem.ItemTemplate = template.ItemTemplate;
            }
            else
            {
                OverflowItem.ItemTemplate = ItemTemplate;
            }
            
            changePath = false;
            // Inserting at index 0 shifts every later item, which is why GetFirstVisibleItem
            // starts at 1.
            Items.Insert(0, OverflowItem);
            changePath = true;
        }

        private void ChechForDelayedItemSelection()
        {
            // Does nothing until all containers are generated, since navigation needs containers
            // to exist.
            if (ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated || ParentBreadcrumb == null)
            {
                return;
            }
            // A pending path takes precedence over a pending item. Each is cleared once applied,
            // so it runs only once.
            if(!string.IsNullOrEmpty(ParentBreadcrumb.PathToNavigate))
            {
                ParentBreadcrumb.Path = ParentBreadcrumb.PathToNavigate;
                ParentBreadcrumb.PathToNavigate = null;
                return;
            }
            if(ParentBreadcrumb.CurrentItemToFind == null)
            {
                return;
            }
            ParentBreadcrumb.CurrentItem = ParentBreadcrumb.CurrentItemToFind;
            ParentBreadcrumb.CurrentItemToFind = null;
        }

        private void InitializeRootContainer(object item, RadBreadcrumbBarItem container)
        {
            // The root item becomes the owner's current item when it is not already.
            if(ParentBreadcrumb.CurrentItem != item)
            {
                ParentBreadcrumb.SetCurrentItem(item);
            }
            // The root's children are added to Items directly, so ItemsSource is cleared first.
            container.ItemsSource = null;

            // Unless the user set a header template, primitive roots get no template and show
            // their text; visual elements get a generated template; other data uses the owner's
            // HeaderTemplate when one exists.
            if (!ParentBreadcrumb.IsHeaderTemplateSet && IsPrimitiveType(item))
            {
                container.HeaderTemplate = null; 
            }
            else if(item is FrameworkElement)
            {
                container.HeaderTemplate = ParentBreadcrumb.GenerateHierarchicalItemTemplate(string.Empty);
            }
            else if (ParentBreadcrumb.HeaderTemplate != null)
            {
                container.HeaderTemplate = ParentBreadcrumb.HeaderTemplate;
            }
            container.Style = ModifyRootStyle(container.Style);
            ParentBreadcrumb.RootContainer = container;
        }

        /// <summary>
        /// Copies binding paths that a container's style may carry back to the owner, but only
        /// where the owner has none yet. The first container with such bindings therefore decides
        /// them for all later items.
        /// </summary>
        private void TryToVerifyMemberPaths(RadBreadcrumbBarItem container)
        {
            if (ParentBreadcrumb == null)
            {
                return;
            }

            if (ParentBreadcrumb.TextModePath == null)
            {
                var expression = container.GetBindingExpression(RadBreadcrumbBarItem.TextModePathProperty);
                if (expression != null)
                {
                    ParentBreadcrumb.TextModePath = expression.ParentBinding.Path.Path;
                }
            }
            if(ParentBreadcrumb.HierarchicalItemsSource != null)
            {
                return;
            }
            var itemsSourceExpression = container.GetBindingExpression(ItemsSourceProperty);
            if(itemsSourceExpression == null)
            {
                return;
            }

            ParentBreadcrumb.HierarchicalItemsSource = itemsSourceExpression.ParentBinding.Path.Path;
        }

        private void SetBindings(object item, RadBreadcrumbBarItem container)
        {
            // Breadcrumb items supply their own TextModePath and Image. Plain data items are bound
            // through the owner's path names, and the image only when the container has none.
            if (item is RadBreadcrumbItem)
            {
                var crumb = item as RadBreadcrumbItem;
                container.SetBinding(RadBreadcrumbBarItem.TextModePathProperty, new Binding("TextModePath") { Source = crumb });
                container.SetBinding(RadBreadcrumbBarItem.ImageProperty, new Binding("Image") { Source = crumb });
            }
            else if (!(item is RadBreadcrumbBarItem))
            {
                if (ParentBreadcrumb.TextModePath != null)
                {
                    container.SetBinding(RadBreadcrumbBarItem.TextModePathProperty, new Binding(ParentBreadcrumb.TextModePath) { Source = item });
                }
                if (container.Image == null && ParentBreadcrumb.ImagePath != null)
                {
                    container.SetBinding(RadBreadcrumbBarItem.ImageProperty, new Binding(ParentBreadcrumb.ImagePath) { Source = item });
                }
            }

            // Falls back to ToString when no text was set or bound, and always for primitives. For
            // example, item 42 gives text 42.
            if ((container.ReadLocalValue(RadBreadcrumbBarItem.TextModePathProperty) == DependencyProperty.UnsetValue && 
                container.GetBindingExpression(RadBreadcrumbBarItem.TextModePathProperty) == null)
                || (item is string || item is ValueType))
            {
                container.TextModePath = item.ToString();
            }
            
            if (!(item is string) && !(item is ValueType))
            {
                return;
            }

            container.HeaderTemplate = null;
        }

        /// <summary>
        /// Appends the container's text to Path, with PathSeparator between parts. An empty Path
        /// becomes the text alone; C: plus Users with separator \ gives C:\Users.
        /// </summary>
        private void AddToPath(RadBreadcrumbBarItem container)
        {
            if (ParentBreadcrumb == null || !changePath || !ParentBreadcrumb.ShouldAddToPath || string.IsNullOrEmpty(container.TextModePath))
            {
                return;
            }

            // ShouldFindByPath is cleared while Path is written and set again afterwards.
            ParentBreadcrumb.ShouldFindByPath = false;
            ParentBreadcrumb.Path = string.IsNullOrEmpty(ParentBreadcrumb.Path) ? container.TextModePath : ParentBreadcrumb.Path + ParentBreadcrumb.PathSeparator + container.TextModePath;
            ParentBreadcrumb.ShouldFindByPath = true;
        }

        /// <summary>
        /// Only trims when Path ends with the container's text under the owner's StringComparison;
        /// otherwise Path is left as it is.
        /// </summary>
        private void RemoveFromPath(RadBreadcrumbBarItem container)
        {
            if (ParentBreadcrumb == null || !changePath || string.IsNullOrEmpty(ParentBreadcrumb.Path))
            {
                return;
            }
            var textMode = container.TextModePath;
            if (string.IsNullOrEmpty(textMode) || !ParentBreadcrumb.Path.EndsWith(textMode, ParentBreadcrumb.StringComparison))
            {
                return;
            }
            ParentBreadcrumb.ShouldFindByPath = false;
            // Removes the text and the single character before it. From C:\Users (length 8) with
            // text Users (length 5), Remove(2) leaves C:. A Path no longer than the text becomes
            // empty.
            ParentBreadcrumb.Path = ParentBreadcrumb.Path.Length <= textMode.Length ? string.Empty : ParentBreadcrumb.Path.Remove(ParentBreadcrumb.Path.Length - textMode.Length - 1);
            ParentBreadcrumb.ShouldFindByPath = true; 
        }

        /// <summary>
        /// Finds the first overflow entry that is a RadBreadcrumbItem whose Header is the very same
        /// object reference; returns null when none matches.
        /// </summary>
        private object CheckForNestedItems(object oldValue)
        {
            foreach (var oveflowItem in OverflowItem.Items)
            {
                var inner = oveflowItem as RadBreadcrumbItem;
                if(inner != null && inner.Header == oldValue)
                {
                    return inner;
                }
            }
            return null;
        }
    }
}
