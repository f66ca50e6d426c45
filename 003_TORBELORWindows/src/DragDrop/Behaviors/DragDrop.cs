using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Top-level class for all DragDrop configuration. 
    /// Provides attached properties to all suclasses for the purpose of configuring and implementing
    /// drag and drop behaviors.
    /// </summary>
    public abstract class DragDrop<THelper, TBehavior, TState> where THelper : DragDropHelper<TBehavior, TState>, new() where TBehavior : DragDropBehavior<TState> where TState : DragDropState, new()
    {
    #region PUBLIC
        /// <summary>
        /// Retrieves the DataConverter attached to a DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject whose DataConverter to get.</param>
        /// <returns>The attached DataConverter.</returns>
        public static DataConverter GetDataConverter(DependencyObject obj)
        {
            return (DataConverter)obj.GetValue(DataConverterProperty);
        }

        /// <summary>
        /// Sets the given DataConverter to the specified DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject to attach the DataConverter to.</param>
        /// <param name="value">The DataConverter to set.</param>
        public static void SetDataConverter(DependencyObject obj, DataConverter value)
        {
            obj.SetValue(DataConverterProperty, value);
        }

        /// <summary>
        /// Gets the DragVisualProvider attached to the specified DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject whose attached value should be retrieved.</param>
        /// <returns>The attached DragVisualProvider.</returns>
        public static IDragVisualProvider GetDragVisualProvider(DependencyObject obj)
        {
            return (IDragVisualProvider)obj.GetValue(DragVisualProviderProperty);
        }

        /// <summary>
        /// Attaches a given DragVisualProvider to the given DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject whose DragVisualProvider to set.</param>
        /// <param name="value">The DragVisualProvider to set.</param>
        public static void SetDragVisualProvider(DependencyObject obj, IDragVisualProvider value)
        {
            obj.SetValue(DragVisualProviderProperty, value);
        }

        /// <summary>
        /// Retrieves the behavior attached to the given DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject whose behavior is to be returned.</param>
        /// <returns>The behavior attached to this specified DependencyObject.</returns>
        public static TBehavior GetBehavior(DependencyObject obj)
        {
            return (TBehavior)obj.GetValue(BehaviorProperty);
        }

        /// <summary>
        /// Attaches a behavior to the given DependencyObject.
        /// </summary>
        /// <param name="obj">The DependencyObject to whose behavior will be set.</param>
        /// <param name="value">The behavior to set.</param>
        public static void SetBehavior(DependencyObject obj, TBehavior value)
        {
            obj.SetValue(BehaviorProperty, value);
        }
    #endregion

        #region PROTECTED
        /// <summary>
        /// The DragDropHelper implements all of the functionality associated with a
        /// drag and drop operation. It is an attached property to faciliate runtime swapping of implementations.
        /// </summary>
        protected static readonly DependencyProperty HelperProperty = DependencyProperty.RegisterAttached("Helper",
                                                                                                           typeof (THelper),
                                                                                                           typeof (
                                                                                                           DragDrop
                                                                                                           <
                                                                                                           THelper,
                                                                                                           TBehavior,
                                                                                                           TState>),
                                                                                                           new
                                                                                                           PropertyMetadata
                                                                                                           (
                                                                                                           OnHelperChanged));
        #endregion
#region PRIVATE
        private static void OnHelperChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;
            if (control == null)
            {
                return;
            }

            THelper oldHelper = e.OldValue as THelper;
            if (oldHelper != null)
            {
                oldHelper.UnhookEvents(control);
                oldHelper.DataConverter = null;
                oldHelper.DragVisualProvider = null;
            }

            THelper newHelper = e.NewValue as THelper;
            if (newHelper != null)
            {
                newHelper.HookEvents(control);
                newHelper.DataConverter = GetDataConverter(d);
                newHelper.DragVisualProvider = GetDragVisualProvider(d);
            }
        }

    #region DataConverterProperty definition
        public static readonly DependencyProperty DataConverterProperty =
            DependencyProperty.RegisterAttached("DataConverter", typeof(DataConverter), typeof(DragDrop<THelper, TBehavior, TState>), new PropertyMetadata(OnDataConverterChanged));

        private static void OnDataConverterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            THelper helper = d.GetValue(HelperProperty) as THelper;
        if (helper != null)
        {
          helper.DataConverter = e.NewValue as DataConverter;
        }
        }
    #endregion

    #region DragVisualProviderProperty definition
        public static readonly DependencyProperty DragVisualProviderProperty =
            DependencyProperty.RegisterAttached("DragVisualProvider", typeof(IDragVisualProvider), typeof(DragDrop<THelper, TBehavior, TState>), new PropertyMetadata(OnDragVisualProviderChanged));

        private static void OnDragVisualProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            THelper helper = d.GetValue(HelperProperty) as THelper;
            if (helper != null)
            {
                helper.DragVisualProvider = e.NewValue as IDragVisualProvider;
            }
        }
    #endregion

    #region BehaviorProperty definition
        public static readonly DependencyProperty BehaviorProperty =
            DependencyProperty.RegisterAttached("Behavior", typeof(TBehavior), typeof(DragDrop<THelper, TBehavior, TState>), new PropertyMetadata(OnBehaviorChanged));

        private static void OnBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            THelper helper = d.GetValue(HelperProperty) as THelper;
            var newBehavior = e.NewValue as TBehavior;
            if (newBehavior == null)
            {
                d.ClearValue(HelperProperty);
                return;
            }
                 
            d.SetValue(HelperProperty, new THelper { DragDropBehavior = newBehavior });
        }
    #endregion

    #endregion
    }
}
