using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls.Primitives
{
    [ContentProperty("Content")]
    public class SharedSizeContentPresenter : ContentPresenter
    {
        public static readonly DependencyProperty SharedSizeGroupWidthProperty =
            DependencyProperty.Register("SharedSizeGroupWidth", typeof(string), typeof(SharedSizeContentPresenter), new PropertyMetadata(string.Empty, OnSharedSizeGroupPropertyChanged));

        public static readonly DependencyProperty SharedSizeGroupHeightProperty =
            DependencyProperty.Register("SharedSizeGroupHeight", typeof(string), typeof(SharedSizeContentPresenter), new PropertyMetadata(string.Empty, OnSharedSizeGroupPropertyChanged));

        private DependencyObject sharedSizeScope;

        public SharedSizeContentPresenter()
        {
            this.Loaded += ShareSizeContentPresenter_Loaded;
            this.Unloaded += ShareSizeContentPresenter_Unloaded;

            this.SharedSizeGroupWidthInternal = this.SharedSizeGroupWidth;
            this.SharedSizeGroupHeightInternal = this.SharedSizeGroupHeight;
        }

        public string SharedSizeGroupWidth
        {
            get { return (string)GetValue(SharedSizeGroupWidthProperty); }
            set { SetValue(SharedSizeGroupWidthProperty, value); }
        }

        public string SharedSizeGroupHeight
        {
            get { return (string)GetValue(SharedSizeGroupHeightProperty); }
            set { SetValue(SharedSizeGroupHeightProperty, value); }
        }

        internal string SharedSizeGroupWidthInternal { get; private set; }

        internal string SharedSizeGroupHeightInternal { get; private set; }

        /// <summary>
        /// Updates the size of the <see cref="SharedSizeContentPresenter" />
        /// </summary>
        /// <param name="constraint">The available layout</param>
        /// <returns>The desired size of the <see cref="SharedSizeContentPresenter" /> according to the maximum width of all columns and heights of rows inside the shared size scope</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            var desiredSize = base.MeasureOverride(constraint);

            if (this.sharedSizeScope != null)
            {
                desiredSize.Width = Math.Max(desiredSize.Width, this.MinWidth);
                desiredSize.Height = Math.Max(desiredSize.Height, this.MinHeight);
                desiredSize = SharedSizeScope.UpdateSize(this.sharedSizeScope, this, desiredSize);
            }

            return desiredSize;
        }

        private static void OnSharedSizeGroupPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sharedSizeContentPresenter = d as SharedSizeContentPresenter;
            if (sharedSizeContentPresenter != null)
            {
                var oldValue = (string)e.OldValue;
                var newValue = (string)e.NewValue;
                var oldSharedSizeScope = sharedSizeContentPresenter.sharedSizeScope;
                var newSharedSizeScope = SharedSizeScope.FindSharedSizeScope(sharedSizeContentPresenter);
                sharedSizeContentPresenter.sharedSizeScope = newSharedSizeScope;

                if (e.Property == SharedSizeGroupWidthProperty)
                {
                    sharedSizeContentPresenter.SharedSizeGroupWidthInternal = newValue;
                }
                else
                {
                    sharedSizeContentPresenter.SharedSizeGroupHeightInternal = newValue;
                }

                if (oldSharedSizeScope != null)
                {
                    if (e.Property == SharedSizeGroupWidthProperty)
                    {
                        SharedSizeScope.RemoveWidthGroup(oldSharedSizeScope, sharedSizeContentPresenter, oldValue);
                    }
                    else
                    {
                        SharedSizeScope.RemoveHeightGroup(oldSharedSizeScope, sharedSizeContentPresenter, oldValue);
                    }
                }

                if (newSharedSizeScope != null)
                {
                    SharedSizeScope.Attach(sharedSizeContentPresenter.sharedSizeScope, sharedSizeContentPresenter);
                }
            }
        }

        private void ShareSizeContentPresenter_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Remove();
        }

        private void ShareSizeContentPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.sharedSizeScope == null)
            {
                this.Add();
            }
        }

        /// <summary>
        /// Binds current UI element to the closest parent that is a shared size scope
        /// </summary>
        private void Add()
        {
            this.sharedSizeScope = SharedSizeScope.FindSharedSizeScope(this);

            if (this.sharedSizeScope != null)
            {
                SharedSizeScope.Attach(this.sharedSizeScope, this);
            }
        }

        private void Remove()
        {
            if (this.sharedSizeScope != null)
            {
                SharedSizeScope.Remove(this.sharedSizeScope, this);
                this.sharedSizeScope = null;
            }
        }
    }
}
