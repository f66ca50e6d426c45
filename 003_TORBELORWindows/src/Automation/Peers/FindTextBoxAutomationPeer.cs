/*
 * Makes a FindTextBox visible to UI Automation as an Edit control that supports the Value pattern.
 * GetPattern returns the peer itself for that pattern, so the Value getter and SetValue are what
 * automation clients read and write. Both go through FindTextBoxOwner, which casts the Owner that
 * the constructor passed to the base peer.
 */
using TORBELOR.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes FindTextBox types to UI Automation.
    /// </summary>
    public class FindTextBoxAutomationPeer : FrameworkElementAutomationPeer, System.Windows.Automation.Provider.IValueProvider
    {
        public FindTextBoxAutomationPeer(FindTextBox owner) : base(owner) { }

        public string Value
        {
            get
            {
                // Value prefers the typed Text. When Text is null or empty it falls back to
                // DisplayContent's ToString, and it yields an empty string when neither is set.
                // For example, Text "" with DisplayContent "Find" reports "Find".
                var value = string.Empty;
                if (!string.IsNullOrEmpty(FindTextBoxOwner.Text))
                { value = FindTextBoxOwner.Text; }
                else if (FindTextBoxOwner.DisplayContent != null)
                { value = FindTextBoxOwner.DisplayContent.ToString(); }
                return value;
            }
        }

        public bool IsReadOnly { get { return FindTextBoxOwner.IsReadOnly; } }

        internal FindTextBox FindTextBoxOwner
        {
            get { return (FindTextBox)Owner; }
        }

        public void SetValue(string value)
        {
            // The checks run in this order, so a disabled box fails before the read-only test.
            // Both cases raise ElementNotEnabledException rather than a separate read-only error,
            // and a null value is rejected only after both pass.
            if (!IsEnabled())
            { throw new System.Windows.Automation.ElementNotEnabledException(); }

            if (FindTextBoxOwner.IsReadOnly)
            { throw new System.Windows.Automation.ElementNotEnabledException(); }

            if (value == null)
            { throw new ArgumentNullException("value"); }

            FindTextBoxOwner.Text = value;
        }

        #region overrides

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
            { return this; }

            return base.GetPattern(patternInterface);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "FindTextBox";
        }

        protected override string GetClassNameCore()
        {
            return "FindTextBox";
        }

        #endregion
    }
}
