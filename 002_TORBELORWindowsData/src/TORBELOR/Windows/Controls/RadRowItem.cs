/*
 * Row container that turns IsSelected and IsCurrent dependency property changes into bubbling
 * routed events handled by the owning DataControl. It also turns mouse enter and move into
 * RowMouseEnter and RowMouseMove events carrying position and button state. IsSelected is coerced
 * through the virtual IsSelectable, and GetSelector names the owning control. With their base
 * behaviour, a plain RadRowItem can never be selected and DataControl ignores it. Most behaviour
 * lives in empty virtual hooks for derived rows, and ChangeVisualState is called after each state
 * change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORBELOR.Windows.Data.Selection;
namespace TORBELOR.Windows.Controls
{
    public class RadRowItem : ContentControl, IRowItem
    {
        /// <summary>
        /// No default value is given, so Item starts null; OnItemChanged copies each new value into
        /// the item field.
        /// </summary>
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.Register("Item", typeof(object), typeof(RadRowItem), new PropertyMetadata(new PropertyChangedCallback(OnItemChanged)));

        /// <summary>
        /// Reads the cached field, which the change callback keeps equal to the property's
        /// effective value, including values set by bindings. The setter skips SetValue when the
        /// reference already matches.
        /// </summary>
        public object Item
        {
            get
            {
                return this.item;
            }
            set
            {
                if (this.item != value)
                {
                    this.SetValue(ItemProperty, value);
                }
            }
        }

        private object item;

        /// <summary>
        /// Updates the cache before calling the hook, so an override that reads Item already sees
        /// the new value.
        /// </summary>
        private static void OnItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((d as RadRowItem)).item = e.NewValue;
            ((d as RadRowItem)).OnItemChanged(e.OldValue, e.NewValue);
        }

        protected virtual void OnItemChanged(object oldItem, object newItem)
        {
        }

        /// <summary>
        /// Keeps IsSelected false for rows that are not selectable. Since the base IsSelectable
        /// returns false, setting IsSelected to true on a plain RadRowItem leaves it false and
        /// raises no Selected event.
        /// </summary>
        static private object IsSelectedCoerce(DependencyObject d, object baseValue)
        {
            if (((RadRowItem)d).IsSelectable())
            {
                return baseValue;
            }
            return false;
        }

        #region EventHandlers

        /// <summary>
        /// Registered with DataControl as owner type and a RadRoutedEventHandler signature; it
        /// bubbles up to the DataControl class handler.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent =
            EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(DataControl));

        public static readonly RoutedEvent UnselectedEvent =
            EventManager.RegisterRoutedEvent("Unselected", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(DataControl));

        /// <summary>
        /// Internal events raised from OnMouseEnter and on every OnMouseMove over the row.
        /// </summary>
        internal static readonly RoutedEvent RowMouseEnterEvent =
            EventManager.RegisterRoutedEvent("RowMouseEnter", RoutingStrategy.Bubble, typeof(EventHandler<RowItemMouseEventArgs>), typeof(RadRowItem));

        internal static readonly RoutedEvent RowMouseMoveEvent =
            EventManager.RegisterRoutedEvent("RowMouseMove", RoutingStrategy.Bubble, typeof(EventHandler<RowItemMouseEventArgs>), typeof(RadRowItem));

        public event RoutedEventHandler Selected
        {
            add
            {
                this.AddHandler(SelectedEvent, value);
            }
            remove
            {
                this.RemoveHandler(SelectedEvent, value);
            }
        }

        public event RoutedEventHandler Unselected
        {
            add
            {
                this.AddHandler(UnselectedEvent, value);
            }
            remove
            {
                this.RemoveHandler(UnselectedEvent, value);
            }
        }

        public event RoutedEventHandler IsCurrentChanged
        {
            add
            {
                this.AddHandler(IsCurrentChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(IsCurrentChangedEvent, value);
            }
        }

        #endregion

        #region IsAlternating

        public static readonly DependencyProperty IsAlternatingProperty =
            DependencyProperty.Register("IsAlternating", typeof(bool), typeof(RadRowItem), new PropertyMetadata(false, new PropertyChangedCallback(OnIsAlternatingChanged)));

        public bool IsAlternating
        {
            get
            {
                return (bool)this.GetValue(IsAlternatingProperty);
            }
            set
            {
                this.SetValue(IsAlternatingProperty, value);
            }
        }

        #endregion

        #region RowIndicator

        public static readonly DependencyProperty RowIndicatorVisibilityProperty =
            DependencyProperty.Register("RowIndicatorVisibility", typeof(Visibility), typeof(RadRowItem), new PropertyMetadata(Visibility.Visible));

        public Visibility RowIndicatorVisibility
        {
            get
            {
                return (Visibility)this.GetValue(RowIndicatorVisibilityProperty);
            }
            set
            {
                this.SetValue(RowIndicatorVisibilityProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Base rows report ActionOnLostFocus.None; derived rows can override this.
        /// </summary>
        public virtual ActionOnLostFocus ActionOnLostFocus
        {
            get
            {
                return ActionOnLostFocus.None;
            }
        }

        #region IsSelected

        /// <summary>
        /// Registered through DependencyPropertyExtensions.Register with default false and
        /// IsSelectedCoerce as coercion.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyPropertyExtensions.Register(
            "IsSelected",
            typeof(bool),
            typeof(RadRowItem),
            new PropertyMetadata(false, new PropertyChangedCallback(OnSelectedPropertyChanged), new CoerceValueCallback(IsSelectedCoerce)));

        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(IsSelectedProperty);
            }
            set
            {
                this.SetValue(IsSelectedProperty, value);
            }
        }

        #endregion

        #region IsCurrent

        public bool IsCurrent
        {
            get
            {
                return (bool)this.GetValue(IsCurrentProperty);
            }
            set
            {
                this.SetValue(IsCurrentProperty, value);
            }
        }
        #endregion

        #region Methods

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// CreateFields runs only after the base has applied the template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.CreateFields();
        }

        internal virtual void ChangeVisualState(bool useTransitions)
        {
        }

        public virtual ContentControl CreateIndentItem()
        {
            return null;
        }

        internal virtual void CreateFields()
        {
        }

        internal virtual void RowItemsCreated()
        {
        }

        /// <summary>
        /// Base rows are never selectable; IsSelectedCoerce uses this to force IsSelected to false.
        /// </summary>
        protected internal virtual bool IsSelectable()
        {
            return false;
        }

        protected virtual void SelectionPropertyChanged(object sender, DependencyPropertyChangedEventArgs rowSelectionArgs)
        {
        }

        protected virtual void OnSelected(RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        protected virtual void OnUnselected(RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        #endregion

        #region Selection


        #region OnSelectedPropertyChanged

        /// <summary>
        /// Order: the derived SelectionPropertyChanged hook, then a Selected or Unselected routed
        /// event chosen from the effective value, then a visual state update. The event bubbles to
        /// the DataControl that owns the row.
        /// </summary>
        private static void OnSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRowItem row = (RadRowItem)sender;
            row.SelectionPropertyChanged(row, e);
            bool isSelected = (bool)sender.GetValue(e.Property);

            if (isSelected)
            {
                row.OnSelected(new RadRoutedEventArgs(RadRowItem.SelectedEvent, row));
            }
            else
            {
                row.OnUnselected(new RadRoutedEventArgs(RadRowItem.UnselectedEvent, row));
            }
            row.ChangeVisualState(true);
        }

        #endregion

        #region OnIsCurrentChanged

        /// <summary>
        /// Gets or sets whether the <see cref="RadRowItem" /> is the current one.
        /// </summary>
        public static readonly DependencyProperty IsCurrentProperty = DependencyProperty.Register("IsCurrent",
                                                                                                   typeof(bool),
                                                                                                   typeof(RadRowItem),
                                                                                                   new PropertyMetadata(
                                                                                                       new PropertyChangedCallback(
                                                                                                           IsCurrentChangedCallback)));

        /// <summary>
        /// Raised only when a row becomes current; turning IsCurrent off raises nothing, so
        /// DataControl hears only of rows gaining current state.
        /// </summary>
        public static readonly RoutedEvent IsCurrentChangedEvent =
            EventManager.RegisterRoutedEvent("IsCurrentChanged", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRowItem));

        /// <summary>
        /// After the optional event, the derived hook receives every new value, true or false, and
        /// the visual state is refreshed.
        /// </summary>
        private static void IsCurrentChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadRowItem row = (RadRowItem)sender;

            if ((bool)e.NewValue)
            {
                row.RaiseEvent(new RadRoutedEventArgs(RadRowItem.IsCurrentChangedEvent, row));
            }

            row.OnIsCurrentChanged((bool)e.NewValue);

            row.ChangeVisualState(true);
        }

        protected virtual void OnIsCurrentChanged(bool newValue)
        {
        }
        #endregion
        #endregion

        #region OnIsAlternatingChanged

        /// <summary>
        /// Forwards the old and new values to the hook, then refreshes the visual state.
        /// </summary>
        private static void OnIsAlternatingChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RadRowItem row = o as RadRowItem;
            if (row != null)
            {
                row.OnIsAlternatingChanged((bool)e.OldValue, (bool)e.NewValue);
            }
            row.ChangeVisualState(true);
        }

        protected virtual void OnIsAlternatingChanged(bool oldValue, bool newValue)
        {
        }

        #endregion

        /// <summary>
        /// Raises RowMouseEnter with the pointer position relative to this row and the current
        /// button states.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            var args = RowItemMouseEventArgs.FromMouseEvent(e, this);
            args.RoutedEvent = RowMouseEnterEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Raises RowMouseMove the same way, once for every mouse move the row receives.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var args = RowItemMouseEventArgs.FromMouseEvent(e, this);
            args.RoutedEvent = RowMouseMoveEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Base rows have no selector, so DataControl's checks comparing the row's selector with
        /// itself fail for them.
        /// </summary>
        internal virtual ISelectorInternal GetSelector()
        {
            return null;
        }

        /// <summary>
        /// Explicit IRowItem access reads and writes the row's DataContext, which DataControl uses
        /// as the row's data item by default.
        /// </summary>
        object IRowItem.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
