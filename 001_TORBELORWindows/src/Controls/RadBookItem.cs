/*
 * One page of a RadBook. The book sets its Index and Position as it lays the pages out; a click
 * on the page, a drag from its fold corner and the mouse moving over its corners go to the book,
 * which flips pages and raises the fold events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    public class RadBookItem : ContentControl
    {
        public static readonly DependencyProperty IsHardPaperProperty =
            DependencyProperty.Register("IsHardPaper", typeof(bool), typeof(RadBookItem), new PropertyMetadata(false));

        static RadBookItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBookItem), new FrameworkPropertyMetadata(typeof(RadBookItem)));
        }

        /// <summary>
        /// Gets the index of the page in its book.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Gets or sets whether the page is hard, when the book's HardPages is Custom.
        /// </summary>
        public bool IsHardPaper
        {
            get { return (bool)this.GetValue(IsHardPaperProperty); }
            set { this.SetValue(IsHardPaperProperty, value); }
        }

        /// <summary>
        /// Gets the side of the book the page stands on.
        /// </summary>
        public PagePosition Position { get; internal set; }

        internal RadBook ParentBook { get; set; }

        internal FoldPosition Fold { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!e.Handled && this.ParentBook != null)
            {
                this.ParentBook.OnPageClicked(this, e);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.IsMouseCaptured)
            {
                Point position = e.GetPosition(this);
                this.ReleaseMouseCapture();
                if (this.ParentBook != null)
                {
                    this.ParentBook.OnPageDropped(this, position);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.ParentBook != null && !this.IsMouseCaptured)
            {
                this.ParentBook.OnPageMouseMove(this, e.GetPosition(this));
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.ParentBook != null)
            {
                this.ParentBook.SetFold(this, FoldPosition.None);
            }
        }
    }
}
