using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls.Filtering.Editors
{
    /// <summary>
    /// Edits the text of a string filter and whether it matches case; the match-case toggle shows as
    /// <see cref="MatchCaseVisibility"/> says.
    /// </summary>
    public class StringFilterEditor : Control
    {
        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StringFilterEditor),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the <see cref="IsCaseSensitive"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCaseSensitiveProperty =
            DependencyProperty.Register("IsCaseSensitive", typeof(bool), typeof(StringFilterEditor),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the <see cref="MatchCaseVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MatchCaseVisibilityProperty =
            DependencyProperty.Register("MatchCaseVisibility", typeof(Visibility), typeof(StringFilterEditor), new PropertyMetadata(Visibility.Visible));

        static StringFilterEditor()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(StringFilterEditor), new FrameworkPropertyMetadata(typeof(StringFilterEditor)));
        }

        /// <summary>
        /// Gets or sets the text to filter by.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter matches case.
        /// </summary>
        public bool IsCaseSensitive
        {
            get { return (bool)this.GetValue(IsCaseSensitiveProperty); }
            set { this.SetValue(IsCaseSensitiveProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the match-case toggle.
        /// </summary>
        public Visibility MatchCaseVisibility
        {
            get { return (Visibility)this.GetValue(MatchCaseVisibilityProperty); }
            set { this.SetValue(MatchCaseVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the automation id the automation peer reports; when empty, the peer derives one.
        /// </summary>
        public string CachedAutomationId { get; set; }

        /// <summary>
        /// Returns the automation peer of the editor.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new StringFilterEditorAutomationPeer(this);
        }

        /// <summary>
        /// Gives the editor the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(StringFilterEditor));
        }
    }
}
