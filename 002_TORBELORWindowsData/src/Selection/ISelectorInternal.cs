/*
 * The control side of selection: what ItemSelectionHandler reads and sets on the control that owns
 * it.
 */
using System;
using System.Collections.ObjectModel;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Data.Selection
{
    internal interface ISelectorInternal
    {
        object SelectedItem { get; set; }

        object CurrentItem { get; set; }

        ObservableCollection<object> SelectedItems { get; }

        bool? IsSynchronizedWithCurrentItem { get; set; }

        event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        void RaiseSelectionChangedEvent(ItemSelectionChange selectionChange);

        bool RequestSelectionChange(ItemSelectionChange selectionChange);

        void SetIsSelected(object item, bool isSelected);

        void SetIsCurrent(object item, bool isCurrent);
    }
}
