using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls.Animation;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A headered control whose header toggles <see cref="IsExpanded"/>, which shows or hides the content
    /// (template part "Content") in <see cref="ExpandDirection"/>. Showing and hiding play the "Expand" and
    /// "Collapse" animations of the control's AnimationManager.AnimationSelector.
    /// </summary>
    [TemplatePart(Name = ContentName, Type = typeof(FrameworkElement))]
    public class RadExpander : HeaderedContentControl
    {
        private const string ContentName = "Content";
        private const string ExpandAnimationName = "Expand";
        private const string CollapseAnimationName = "Collapse";

        /// <summary>
        /// Identifies the <see cref="ExpandDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ExpandDirectionProperty =
            DependencyProperty.Register("ExpandDirection", typeof(ExpandDirection), typeof(RadExpander), new PropertyMetadata(ExpandDirection.Down));

        /// <summary>
        /// Identifies the <see cref="IsExpanded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(RadExpander),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsExpandedChanged));

        private FrameworkElement content;

        static RadExpander()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadExpander), new FrameworkPropertyMetadata(typeof(RadExpander)));
        }

        /// <summary>
        /// Gets or sets the side of the header the content opens to.
        /// </summary>
        public ExpandDirection ExpandDirection
        {
            get { return (ExpandDirection)this.GetValue(ExpandDirectionProperty); }
            set { this.SetValue(ExpandDirectionProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content is shown.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Looks up the content part and shows or hides it at once.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.content = this.GetTemplateChild(ContentName) as FrameworkElement;
            if (this.content != null)
            {
                this.content.Visibility = this.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadExpander)d).AnimateContent((bool)e.NewValue);
        }

        /// <summary>
        /// Expanding shows the content and measures it, so that the animation grows it to its size; collapsing
        /// hides it once the animation has shrunk it, since the animation's values leave it when it ends. Before
        /// the control is loaded there is nothing to animate.
        /// </summary>
        private void AnimateContent(bool expand)
        {
            FrameworkElement target = this.content;
            if (target == null)
            {
                return;
            }

            AnimationManager.StopIfRunning(this, expand ? CollapseAnimationName : ExpandAnimationName);
            if (!this.IsLoaded)
            {
                target.Visibility = expand ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (expand)
            {
                target.Visibility = Visibility.Visible;
                this.UpdateLayout();
                AnimationManager.Play(this, ExpandAnimationName, null);
            }
            else
            {
                AnimationManager.Play(this, CollapseAnimationName, () => target.Visibility = Visibility.Collapsed);
            }
        }
    }
}
