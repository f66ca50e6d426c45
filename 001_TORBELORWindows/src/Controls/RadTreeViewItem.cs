/*
 * An item of a RadTreeView and the container of its own items: a header row (expander, check box
 * and header) and below it the child items while IsExpanded. A click selects it and a double click
 * expands or collapses it. The keys move the selection (Up and Down; only the focus where a click
 * toggles the selection), collapse it or go to the parent (Left), expand it or go to the first
 * child (Right), toggle the check box or else select the item as a click does (Space), and
 * edit the header (F2) when both the tree and the item are editable. A check state change spreads
 * through the item's OptionElement unless the item is being set as part of a propagation.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    public class RadTreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty CheckStateProperty =
            DependencyProperty.Register("CheckState", typeof(ToggleState), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(ToggleState.Off, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCheckStateChanged));

        private static readonly DependencyPropertyKey DropPositionPropertyKey =
            DependencyProperty.RegisterReadOnly("DropPosition", typeof(DropPosition), typeof(RadTreeViewItem), new PropertyMetadata(DropPosition.Undefined));

        public static readonly DependencyProperty DropPositionProperty = DropPositionPropertyKey.DependencyProperty;

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(RadTreeViewItem), new PropertyMetadata(true));

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsExpandedChanged));

        private static readonly DependencyPropertyKey IsInEditModePropertyKey =
            DependencyProperty.RegisterReadOnly("IsInEditMode", typeof(bool), typeof(RadTreeViewItem), new PropertyMetadata(false));

        public static readonly DependencyProperty IsInEditModeProperty = IsInEditModePropertyKey.DependencyProperty;

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadTreeViewItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        public static readonly DependencyProperty OptionTypeProperty =
            DependencyProperty.Register("OptionType", typeof(OptionListType), typeof(RadTreeViewItem), new PropertyMetadata(OptionListType.Default, OnOptionTypeChanged));

        /// <summary>
        /// The check box behaviour keeps no state, so all items share it.
        /// </summary>
        private static readonly OptionElement CheckBoxOptionElement = new CheckElement();

        private RadTreeView parentTreeView;
        private object item;
        private ToggleButton checkBoxElement;
        private ContentPresenter editHeaderElement;
        private TextBox editor;
        private bool isUserCheck;

        static RadTreeViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTreeViewItem), new FrameworkPropertyMetadata(typeof(RadTreeViewItem)));
            // A button in (or aimed at) an item expands or collapses that item.
            CommandsHelper.RegisterClassHandler<RadTreeViewItem>(RadTreeViewCommands.ToggleExpandCollapse, item => item.SetCurrentValue(IsExpandedProperty, !item.IsExpanded));
        }

        public ToggleState CheckState
        {
            get { return (ToggleState)this.GetValue(CheckStateProperty); }
            set { this.SetValue(CheckStateProperty, value); }
        }

        /// <summary>
        /// Gets where a drag over this item would drop; Undefined unless it is the drop target.
        /// </summary>
        public DropPosition DropPosition
        {
            get { return (DropPosition)this.GetValue(DropPositionProperty); }
            internal set { this.SetValue(DropPositionPropertyKey, value); }
        }

        public bool IsEditable
        {
            get { return (bool)this.GetValue(IsEditableProperty); }
            set { this.SetValue(IsEditableProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public OptionListType OptionType
        {
            get { return (OptionListType)this.GetValue(OptionTypeProperty); }
            set { this.SetValue(OptionTypeProperty, value); }
        }

        public RadTreeViewItem ParentItem
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as RadTreeViewItem; }
        }

        /// <summary>
        /// Gets the tree that prepared this item, or else the tree found above it.
        /// </summary>
        public RadTreeView ParentTreeView
        {
            get { return this.parentTreeView ?? this.SearchForParentTreeView(); }
        }

        /// <summary>
        /// Gets or sets whether the check state is being set by a propagation, which it must not
        /// start again.
        /// </summary>
        internal bool IsInCheckBoxPropagateStateMode { get; set; }

        /// <summary>
        /// Gets the check box behaviour while the tree shows option elements and the item's type
        /// is CheckList, and null otherwise.
        /// </summary>
        internal OptionElement OptionElement
        {
            get
            {
                RadTreeView tree = this.ParentTreeView;
                return tree != null && tree.IsOptionElementsEnabled && this.OptionType == OptionListType.CheckList ? CheckBoxOptionElement : null;
            }
        }

        /// <summary>
        /// Gets the data item this container stands for (the item itself when it is its own container).
        /// </summary>
        internal object Item
        {
            get { return this.item ?? this; }
        }

        /// <summary>
        /// Gets the row with the expander, the check box and the header, in which drop positions are measured.
        /// </summary>
        internal FrameworkElement HeaderRow { get; private set; }

        /// <summary>
        /// Works out an item's state from its check box children: On or Off when all of them agree,
        /// Indeterminate otherwise. A child without a container counts with its stored state, or
        /// else with the item's own; an item without check box children keeps its state.
        /// </summary>
        internal static ToggleState CalculateItemCheckState(RadTreeViewItem item)
        {
            RadTreeView tree = item.ParentTreeView;
            ToggleState fallback = item.CheckState == ToggleState.Indeterminate ? ToggleState.Off : item.CheckState;
            bool hasChecked = false;
            bool hasUnchecked = false;
            for (int i = 0; i < item.Items.Count; i++)
            {
                object dataObject = item.Items[i];
                RadTreeViewItem child = (item.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem) ?? dataObject as RadTreeViewItem;
                ToggleState state;
                if (child != null)
                {
                    if (child.OptionType == OptionListType.Default && tree != null)
                    {
                        tree.SetItemOptionElementType(child);
                    }

                    if (!(child.OptionElement is CheckElement))
                    {
                        continue;
                    }

                    state = child.CheckState;
                }
                else
                {
                    OptionListType type = tree != null ? tree.ItemStorage.GetValue(dataObject, OptionTypeProperty, OptionListType.Default) : OptionListType.Default;
                    if (type != OptionListType.CheckList && type != OptionListType.Default)
                    {
                        continue;
                    }

                    state = tree != null ? tree.ItemStorage.GetValue(dataObject, CheckStateProperty, fallback) : fallback;
                }

                hasChecked |= state != ToggleState.Off;
                hasUnchecked |= state != ToggleState.On;
            }

            if (hasChecked && hasUnchecked)
            {
                return ToggleState.Indeterminate;
            }

            return hasChecked ? ToggleState.On : hasUnchecked ? ToggleState.Off : item.CheckState;
        }

        /// <summary>
        /// Finds the tree above this item through the item containers, or else through the element tree.
        /// </summary>
        internal RadTreeView SearchForParentTreeView()
        {
            ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
            while (owner is RadTreeViewItem)
            {
                owner = ItemsControl.ItemsControlFromItemContainer(owner);
            }

            this.parentTreeView = owner as RadTreeView ?? this.ParentOfType<RadTreeView>();
            return this.parentTreeView;
        }

        internal void SetCheckStateWithNoPropagation(ToggleState state)
        {
            bool isPropagating = this.IsInCheckBoxPropagateStateMode;
            this.IsInCheckBoxPropagateStateMode = true;
            try
            {
                this.SetCurrentValue(CheckStateProperty, state);
            }
            finally
            {
                this.IsInCheckBoxPropagateStateMode = isPropagating;
            }
        }

        internal void Attach(RadTreeView tree, object dataItem)
        {
            this.parentTreeView = tree;
            this.item = dataItem;
        }

        internal void Detach()
        {
            this.parentTreeView = null;
            this.item = null;
        }

        /// <summary>
        /// Shows the check box with the item's state, or hides it when the item has no option element.
        /// </summary>
        internal void UpdateOptionElement()
        {
            if (this.checkBoxElement == null)
            {
                return;
            }

            OptionElement optionElement = this.OptionElement;
            if (optionElement != null)
            {
                optionElement.Render(this.checkBoxElement, this.CheckState);
            }
            else
            {
                CheckBoxOptionElement.Hide(this.checkBoxElement);
            }
        }

        /// <summary>
        /// A double click on the header expands or collapses the item.
        /// </summary>
        internal virtual void OnHeaderClicked(int clickCount)
        {
            if (clickCount == 2)
            {
                this.SetCurrentValue(IsExpandedProperty, !this.IsExpanded);
            }
        }

        public override void OnApplyTemplate()
        {
            this.EndEdit(false);
            base.OnApplyTemplate();
            if (this.checkBoxElement != null)
            {
                this.checkBoxElement.Click -= this.OnCheckBoxClick;
            }

            this.checkBoxElement = this.GetTemplateChild("PART_CheckBoxElement") as ToggleButton;
            if (this.checkBoxElement != null)
            {
                this.checkBoxElement.Click += this.OnCheckBoxClick;
            }

            this.editHeaderElement = this.GetTemplateChild("PART_EditHeaderElement") as ContentPresenter;
            this.HeaderRow = this.GetTemplateChild("PART_HeaderRow") as FrameworkElement;
            this.UpdateOptionElement();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            RadTreeView tree = this.ParentTreeView;
            RadTreeViewItem container = element as RadTreeViewItem;
            if (container != null)
            {
                container.Attach(tree, item);
            }

            base.PrepareContainerForItemOverride(element, item);
            if (tree != null && container != null)
            {
                tree.PrepareItem(container, item);
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            RadTreeView tree = this.ParentTreeView;
            RadTreeViewItem container = element as RadTreeViewItem;
            if (tree != null && container != null)
            {
                tree.ClearItem(container, item);
            }

            base.ClearContainerForItemOverride(element, item);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadTreeViewItemAutomationPeer(this);
        }

        /// <summary>
        /// The innermost item under the pointer takes the click, so its ancestors see it handled.
        /// In Multiple mode, and in Extended mode with Ctrl, a click toggles the selection.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.Handled || !this.IsEnabled)
            {
                return;
            }

            this.Focus();
            this.SelectByUser(true);
            this.OnHeaderClicked(e.ClickCount);
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && !this.IsInEditMode)
            {
                e.Handled = this.HandleKey(e.Key);
            }
        }

        private static bool Select(RadTreeViewItem item)
        {
            if (item == null)
            {
                return false;
            }

            item.SelectByUser(false);
            item.Focus();
            return true;
        }

        private static void OnCheckStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            ToggleState state = (ToggleState)e.NewValue;
            item.UpdateOptionElement();
            OptionElement optionElement = item.OptionElement;
            if (!item.IsInCheckBoxPropagateStateMode && optionElement != null)
            {
                optionElement.PropagateItemState(item);
            }

            if (state != ToggleState.Indeterminate)
            {
                RoutedEvent routedEvent = state == ToggleState.On ? RadTreeView.CheckedEvent : RadTreeView.UncheckedEvent;
                item.RaiseEvent(new RadTreeViewCheckEventArgs(routedEvent, item) { IsUserInitiated = item.isUserCheck });
            }
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            RadTreeView tree = item.ParentTreeView;
            if (tree != null && (bool)e.NewValue)
            {
                tree.OnItemExpanded(item);
            }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            RadTreeView tree = item.ParentTreeView;
            if (tree != null)
            {
                tree.OnItemIsSelectedChanged(item, (bool)e.NewValue);
            }
        }

        private static void OnOptionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadTreeViewItem)d).UpdateOptionElement();
        }

        private static void OnEditorLoaded(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            textBox.Focus();
            textBox.SelectAll();
        }

        private bool HandleKey(Key key)
        {
            switch (key)
            {
                case Key.F2:
                    return this.BeginEdit();
                case Key.Space:
                    if (this.OptionElement == null)
                    {
                        this.SelectByUser(true);
                        return true;
                    }

                    this.SetCheckStateByUser(this.CheckState == ToggleState.On ? ToggleState.Off : ToggleState.On);
                    return true;
                case Key.Left:
                    if (!this.IsExpanded)
                    {
                        return Select(this.ParentItem);
                    }

                    this.SetCurrentValue(IsExpandedProperty, false);
                    return true;
                case Key.Right:
                    if (this.IsExpanded)
                    {
                        return Select(this.ItemContainerGenerator.ContainerFromIndex(0) as RadTreeViewItem);
                    }

                    if (!this.HasItems)
                    {
                        return false;
                    }

                    this.SetCurrentValue(IsExpandedProperty, true);
                    return true;
                case Key.Up:
                case Key.Down:
                    RadTreeView tree = this.ParentTreeView;
                    return tree != null && Select(tree.GetNeighbor(this, key == Key.Down ? 1 : -1));
            }

            return false;
        }

        /// <summary>
        /// Where other items stay selected (Multiple, or Extended with Ctrl), a click or Space
        /// (toggle) toggles the item and an arrow key only focuses it; otherwise the item is
        /// selected, and the tree also drops the others when it was selected already.
        /// </summary>
        private void SelectByUser(bool toggle)
        {
            RadTreeView tree = this.ParentTreeView;
            if (tree != null && tree.KeepsOtherSelections)
            {
                if (toggle)
                {
                    this.SetCurrentValue(IsSelectedProperty, !this.IsSelected);
                }
            }
            else if (tree != null && this.IsSelected)
            {
                tree.OnItemIsSelectedChanged(this, true);
            }
            else
            {
                this.SetCurrentValue(IsSelectedProperty, true);
            }
        }

        private void OnCheckBoxClick(object sender, RoutedEventArgs e)
        {
            this.SetCheckStateByUser(this.checkBoxElement.IsChecked == true ? ToggleState.On : ToggleState.Off);
            // The click has already changed the box; it shows the item's state again.
            this.UpdateOptionElement();
        }

        private void SetCheckStateByUser(ToggleState state)
        {
            this.isUserCheck = true;
            try
            {
                this.SetCurrentValue(CheckStateProperty, state);
            }
            finally
            {
                this.isUserCheck = false;
            }
        }

        /// <summary>
        /// Puts a text box with the header's text in the template's edit area. EditorPrepare lets
        /// handlers set it up; Enter or leaving it commits the text, Escape drops it.
        /// </summary>
        private bool BeginEdit()
        {
            RadTreeView tree = this.ParentTreeView;
            if (tree == null || !tree.IsEditable || !this.IsEditable || this.editHeaderElement == null)
            {
                return false;
            }

            TextBox textBox = new TextBox { Text = Convert.ToString(this.Header, CultureInfo.CurrentCulture) };
            this.RaiseEvent(new EditorPrepareEventArgs(RadTreeView.EditorPrepareEvent, this, textBox));
            textBox.KeyDown += this.OnEditorKeyDown;
            textBox.LostKeyboardFocus += this.OnEditorLostKeyboardFocus;
            textBox.Loaded += OnEditorLoaded;
            this.editor = textBox;
            this.editHeaderElement.Content = textBox;
            this.SetValue(IsInEditModePropertyKey, true);
            return true;
        }

        /// <summary>
        /// A committed change of text replaces a text header (a data header is left to the
        /// handlers) and raises ItemEdited with the new and the old value.
        /// </summary>
        private void EndEdit(bool commit)
        {
            TextBox textBox = this.editor;
            if (textBox == null)
            {
                return;
            }

            this.editor = null;
            textBox.KeyDown -= this.OnEditorKeyDown;
            textBox.LostKeyboardFocus -= this.OnEditorLostKeyboardFocus;
            textBox.Loaded -= OnEditorLoaded;
            if (this.editHeaderElement != null)
            {
                this.editHeaderElement.Content = null;
            }

            this.SetValue(IsInEditModePropertyKey, false);
            object oldValue = this.Header;
            string newValue = textBox.Text;
            if (commit && newValue != Convert.ToString(oldValue, CultureInfo.CurrentCulture))
            {
                if (oldValue == null || oldValue is string)
                {
                    this.SetCurrentValue(HeaderProperty, newValue);
                }

                this.RaiseEvent(new RadTreeViewItemEditedEventArgs(newValue, oldValue, RadTreeView.ItemEditedEvent, this));
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                this.EndEdit(e.Key == Key.Enter);
                this.Focus();
                e.Handled = true;
            }
        }

        private void OnEditorLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.EndEdit(true);
        }
    }
}
