using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls.Primitives
{
    public static class SharedSizeScope
    {
        public static readonly DependencyProperty IsSharedSizeScopeProperty =
            DependencyProperty.RegisterAttached("IsSharedSizeScope", typeof(bool), typeof(SharedSizeScope),
                                                new PropertyMetadata(false, OnIsSharedSizeScopePropertyChanged));

        private static readonly DependencyProperty ShareSizeProperty =
            DependencyProperty.RegisterAttached("ShareSize", typeof(ShareSize), typeof(SharedSizeScope),
                                                new PropertyMetadata(null));

        public static bool GetIsSharedSizeScope(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSharedSizeScopeProperty);
        }

        public static void SetIsSharedSizeScope(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSharedSizeScopeProperty, value);
        }

        internal static void Attach(DependencyObject sharedScopeElement, SharedSizeContentPresenter element)
        {
            var sharedSize = GetShareSize(sharedScopeElement);

            if (sharedSize == null)
            {
                sharedSize = new ShareSize();
                SetShareSize(sharedScopeElement, sharedSize);
            }

            sharedSize.Add(element);
        }

        internal static void Remove(DependencyObject sharedSizeScope, SharedSizeContentPresenter element)
        {
            var sharedSize = GetShareSize(sharedSizeScope);
            if (sharedSize != null)
            {
                sharedSize.Remove(element);
            }
        }

        internal static void RemoveWidthGroup(DependencyObject sharedSizeScope, SharedSizeContentPresenter element, string oldValue)
        {
            var sharedSize = GetShareSize(sharedSizeScope);
            if (sharedSize != null)
            {
                sharedSize.RemoveWidthElement(element, oldValue);
            }
        }

        internal static void RemoveHeightGroup(DependencyObject sharedSizeScope, SharedSizeContentPresenter element, string oldValue)
        {
            var sharedSize = GetShareSize(sharedSizeScope);
            if (sharedSize != null)
            {
                sharedSize.RemoveHeightElement(element, oldValue);
            }
        }

        /// <summary>
        /// Find the closest shared size scope from the specified element
        /// </summary>
        internal static DependencyObject FindSharedSizeScope(DependencyObject element)
        {
            return element.GetParents().FirstOrDefault(p => GetIsSharedSizeScope(p));
        }

        internal static Size UpdateSize(DependencyObject sharedSizeScope, SharedSizeContentPresenter element, Size desiredSize)
        {
            if (sharedSizeScope != null && GetShareSize(sharedSizeScope) != null)
            {
                return GetShareSize(sharedSizeScope).OnMeasure(element, desiredSize);
            }

            return desiredSize;
        }

        private static void OnIsSharedSizeScopePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool value = (bool)e.NewValue;
            ShareSize shareSize = GetShareSize(d);

            if (!value && shareSize != null)
            {
                shareSize.Clean();
                d.ClearValue(ShareSizeProperty);
            }
        }

        private static ShareSize GetShareSize(DependencyObject obj)
        {
            return (ShareSize)obj.GetValue(ShareSizeProperty);
        }

        private static void SetShareSize(DependencyObject obj, ShareSize value)
        {
            obj.SetValue(ShareSizeProperty, value);
        }

        private class ShareSize
        {
            private Dictionary<string, SizeGroup> sharedSizeGroupWidths = new Dictionary<string, SizeGroup>();
            private Dictionary<string, SizeGroup> sharedSizeGroupHeights = new Dictionary<string, SizeGroup>();

            private class SizeGroup : Dictionary<UIElement, Size>
            {
                public double MaxWidth { get; set; }

                public double MaxHeight { get; set; }
            }

            internal Size OnMeasure(SharedSizeContentPresenter element, Size desiredSize)
            {
                var maxWidth = desiredSize.Width;
                var maxHeight = desiredSize.Height;
                var widthGroupName = element.SharedSizeGroupWidthInternal;

                SizeGroup columns;
                if (this.sharedSizeGroupWidths.TryGetValue(widthGroupName, out columns))
                {
                    columns[element] = desiredSize;
                    foreach (var item in columns)
                    {
                        maxWidth = Math.Max(maxWidth, item.Value.Width);
                    }

                    if (columns.MaxWidth != maxWidth)
                    {
                        foreach (var item in columns)
                        {
                            item.Key.InvalidateMeasure();
                        }
                    }

                    columns.MaxWidth = maxWidth;
                }

                var heightGroupName = element.SharedSizeGroupHeightInternal;

                SizeGroup rows;
                if (this.sharedSizeGroupHeights.TryGetValue(heightGroupName, out rows))
                {
                    rows[element] = desiredSize;
                    foreach (var item in rows)
                    {
                        maxHeight = Math.Max(maxHeight, item.Value.Height);
                    }

                    if (rows.MaxHeight != maxHeight)
                    {
                        foreach (var item in rows)
                        {
                            item.Key.InvalidateMeasure();
                        }
                    }

                    rows.MaxHeight = maxHeight;
                }

                return new Size(maxWidth, maxHeight);
            }

            internal void Add(SharedSizeContentPresenter element)
            {
                var widthGroupName = element.SharedSizeGroupWidthInternal;
                var heightGroupName = element.SharedSizeGroupHeightInternal;

                if (!string.IsNullOrWhiteSpace(widthGroupName))
                {
                    this.AddWidthElement(element, widthGroupName);
                }

                if (!string.IsNullOrWhiteSpace(heightGroupName))
                {
                    this.AddHeightElement(element, heightGroupName);
                }
            }

            internal void Remove(SharedSizeContentPresenter element)
            {
                var widthGroupName = element.SharedSizeGroupWidthInternal;
                var heightGroupName = element.SharedSizeGroupHeightInternal;

                if (!string.IsNullOrWhiteSpace(widthGroupName))
                {
                    this.RemoveWidthElement(element, widthGroupName);
                }

                if (!string.IsNullOrWhiteSpace(heightGroupName))
                {
                    this.RemoveHeightElement(element, heightGroupName);
                }
            }

            internal void Clean()
            {
                this.sharedSizeGroupWidths.Clear();
                this.sharedSizeGroupHeights.Clear();
            }

            internal void ChangeGroupWidth(SharedSizeContentPresenter element, string oldGroupName, string newGroupName)
            {
                RemoveWidthElement(element, oldGroupName);
                AddWidthElement(element, newGroupName);
            }

            internal void ChangeGroupHeight(SharedSizeContentPresenter element, string oldGroupName, string newGroupName)
            {
                RemoveHeightElement(element, oldGroupName);
                AddHeightElement(element, newGroupName);
            }

            internal void AddWidthElement(UIElement element, string group)
            {
                Add(element, group, this.sharedSizeGroupWidths);
            }

            internal void RemoveWidthElement(UIElement element, string group)
            {
                Remove(element, group, this.sharedSizeGroupWidths);
            }

            internal void AddHeightElement(UIElement element, string group)
            {
                Add(element, group, this.sharedSizeGroupHeights);
            }

            internal void RemoveHeightElement(UIElement element, string group)
            {
                Remove(element, group, this.sharedSizeGroupHeights);
            }

            private static void Add(UIElement element, string group, Dictionary<string, SizeGroup> sharedSizeGroup)
            {
                SizeGroup elements;
                if (!sharedSizeGroup.TryGetValue(group, out elements))
                {
                    elements = new SizeGroup();
                    sharedSizeGroup[group] = elements;
                }

                if (!elements.ContainsKey(element))
                {
                    elements.Add(element, new Size());

                    foreach (var item in elements)
                    {
                        item.Key.InvalidateMeasure();
                    }
                }
            }

            private static void Remove(UIElement element, string group, Dictionary<string, SizeGroup> sharedSizeGroup)
            {
                SizeGroup elements;
                if (sharedSizeGroup.TryGetValue(group, out elements))
                {
                    elements.Remove(element);
                    if (elements.Count == 0)
                    {
                        sharedSizeGroup.Remove(group);
                    }

                    foreach (var item in elements)
                    {
                        item.Key.InvalidateMeasure();
                    }
                }
            }
        }
    }
}
