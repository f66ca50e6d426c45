/*
 * Shows where a dragged item would land in a list by moving a placeholder content presenter over
 * the panel and giving the list item under the pointer a drop-cue margin. The presenter comes from
 * SetDropVisualPlaceholder and the visual from the provider passed to UpdateDropVisual. Whichever
 * of the two runs second copies the visual into the presenter, so they may be called in either
 * order. VisualizeDropPlaceholder does nothing until a presenter has been set. HideDropPlaceholder
 * removes the margin and collapses the presenter. The last hovered item is remembered so its
 * margin can be cleared later and its parent selector reported as the drop target.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORBELOR.Windows.Controls.DragDrop;
using TORBELOR.Windows.DragDrop.Behaviors;

namespace TORBELOR.Windows.Controls
{
    internal class DropVisualHelper
    {
        private ContentPresenter dropVisualPlaceholder;
        private FrameworkElement dropVisual;
        private IDropVisualProvider dropVisualProvider;

        /// <summary>
        /// Item whose margin this helper last set; hiding clears the margin but keeps this
        /// reference, so FindSelectorAsDropTarget still reports its selector afterwards.
        /// </summary>
        private RadListBoxItem currentContainer;

        /// <summary>
        /// Element may be an item, the list box itself, or neither, in which case nothing is shown;
        /// the list box branch runs only when the provider is a LinearDropVisualProvider.
        /// </summary>
        internal void VisualizeDropPlaceholder(FrameworkElement element, Panel panel, object dataItem)
        {
            if (this.dropVisualPlaceholder == null)
            {
                return;
            }

            RadListBoxItem radListBoxItem = element as RadListBoxItem;
            if (radListBoxItem != null)
            {
                this.VisualizeDropPlaceholderDependOnListBoxItem(radListBoxItem, panel, dataItem);
            }

            RadListBox radListBox = element as RadListBox;
            if (radListBox != null && this.dropVisualProvider is LinearDropVisualProvider)
            {
                this.VisualizeDropPlaceholderDependOnListBox(radListBox, panel, dataItem);
            }
        }

        /// <summary>
        /// Used when the pointer is over the list box rather than an item: the placeholder goes to
        /// the position after the last item, and the margin goes to whichever item was hovered
        /// before, since currentContainer is not changed here.
        /// </summary>
        private void VisualizeDropPlaceholderDependOnListBox(RadListBox radListBox, Panel panel, object dataItem)
        {
            this.dropVisualProvider.VisualizeDropPlaceholderStarted(this.currentContainer, panel, dataItem, this.dropVisual);

            this.dropVisualPlaceholder.DataContext = dataItem;
            this.dropVisualPlaceholder.Visibility = Visibility.Visible;

            Point location = LinearDropVisualProvider.GetLocationForTheLastItem(radListBox, panel);
            // A render transform offsets the placeholder from its laid-out position without
            // starting a new layout pass.
            this.dropVisualPlaceholder.RenderTransform = new TranslateTransform() { Y = location.Y, X = location.X };

            if (this.currentContainer != null)
            {
                // The local margin is removed before the provider is asked for the highlight
                // margin, so the provider sees the item without a previously applied drop-cue
                // margin.
                this.ClearCurrentContainerMargin();
                this.currentContainer.SetValue(RadListBoxItem.MarginProperty, this.dropVisualProvider.GetDropCueHighlightMargin(this.currentContainer, panel, this.dropVisual));
            }

            this.dropVisualProvider.VisualizeDropPlaceholderEnded(this.currentContainer, panel, dataItem, this.dropVisual);
        }

        private void VisualizeDropPlaceholderDependOnListBoxItem(RadListBoxItem radListBoxItem, Panel panel, object dataItem)
        {
            this.dropVisualProvider.VisualizeDropPlaceholderStarted(radListBoxItem, panel, dataItem, this.dropVisual);

            this.dropVisualPlaceholder.DataContext = dataItem;
            this.dropVisualPlaceholder.Visibility = Visibility.Visible;
            // Unlike the list box branch, the position here comes from the provider and is
            // relative to the hovered item.
            Point location = this.dropVisualProvider.GetLocation(radListBoxItem, panel);
            this.dropVisualPlaceholder.RenderTransform = new TranslateTransform() { Y = location.Y, X = location.X };

            this.ClearCurrentContainerMargin();
            this.currentContainer = radListBoxItem;

            if (this.currentContainer != null)
            {
                this.ClearCurrentContainerMargin();
                this.currentContainer.SetValue(RadListBoxItem.MarginProperty, this.dropVisualProvider.GetDropCueHighlightMargin(radListBoxItem, panel, this.dropVisual));
            }

            this.dropVisualProvider.VisualizeDropPlaceholderEnded(radListBoxItem, panel, dataItem, this.dropVisual);
        }

        private void ClearCurrentContainerMargin()
        {
            if (this.currentContainer != null)
            {
                this.currentContainer.ClearValue(RadListBoxItem.MarginProperty);
            }
        }

        /// <summary>
        /// Safe to call before any placeholder or item exists; both steps check for null.
        /// </summary>
        internal void HideDropPlaceholder()
        {
            this.ClearCurrentContainerMargin();

            if (this.dropVisualPlaceholder != null)
            {
                this.dropVisualPlaceholder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A null provider or a null created visual leaves the earlier visual in place, and the
        /// presenter keeps showing it.
        /// </summary>
        internal void UpdateDropVisual(IDropVisualProvider provider)
        {
            this.dropVisualProvider = provider;
            if (this.dropVisualProvider == null)
            {
                return;
            }

            this.dropVisual = this.dropVisualProvider.CreateDropVisual();
            if (this.dropVisual == null)
            {
                return;
            }

            if (this.dropVisualPlaceholder != null)
            {
                this.dropVisualPlaceholder.SetValue(ContentPresenter.ContentProperty, this.dropVisual);
            }
        }

        /// <summary>
        /// If the provider has already created a visual, it is pushed into the new presenter at
        /// once.
        /// </summary>
        internal void SetDropVisualPlaceholder(ContentPresenter contentPresenter)
        {
            this.dropVisualPlaceholder = contentPresenter;
            if (this.dropVisual != null)
            {
                this.dropVisualPlaceholder.SetValue(ContentPresenter.ContentProperty, this.dropVisual);
            }
        }

        /// <summary>
        /// Returns null until an item has been hovered at least once.
        /// </summary>
        internal FrameworkElement FindSelectorAsDropTarget()
        {
            if (this.currentContainer != null)
            {
                return this.currentContainer.ParentSelector;
            }

            return null;
        }
    }
}
