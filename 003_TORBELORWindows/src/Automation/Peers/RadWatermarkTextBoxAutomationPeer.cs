/*
 * Exposes a RadWatermarkTextBox to UI Automation as an Edit control with the Value pattern.
 * GetPattern returns the peer itself for that pattern, so clients reach the Value getter and
 * SetValue. These read and write the owner's Text through WatermarkTextBoxOwner, a cast of the
 * Owner passed to the constructor.
 */
using TORBELOR.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes RadWatermarkTextBox types to UI Automation.
    /// </summary>
    public class RadWatermarkTextBoxAutomationPeer : FrameworkElementAutomationPeer, System.Windows.Automation.Provider.IValueProvider
    {
        public RadWatermarkTextBoxAutomationPeer(RadWatermarkTextBox owner) : base(owner) { }

        public string Value
        {
            get
            {
                // Text wins when it is non-empty. Otherwise the watermark content's ToString is
                // reported, and an empty string results when both are missing. So an empty box
                // that shows a watermark still reports the watermark as its value.
                var value = string.Empty;
                if(!string.IsNullOrEmpty(WatermarkTextBoxOwner.Text))
                { value = WatermarkTextBoxOwner.Text; }
                else if (WatermarkTextBoxOwner.WatermarkContent != null)
                { value = WatermarkTextBoxOwner.WatermarkContent.ToString(); }
                return value;
            }
        }

        public bool IsReadOnly { get { return WatermarkTextBoxOwner.IsReadOnly; } }

        internal RadWatermarkTextBox WatermarkTextBoxOwner
        {
            get { return (RadWatermarkTextBox)Owner; }
        }

        public void SetValue(string value)
        {
            // Disabled is tested before read-only, and both raise ElementNotEnabledException. A
            // null value is rejected only after those two checks pass.
            if (!IsEnabled())
            { throw new System.Windows.Automation.ElementNotEnabledException(); }

            if (WatermarkTextBoxOwner.IsReadOnly)
            { throw new System.Windows.Automation.ElementNotEnabledException(); }

            if (value == null)
            { throw new ArgumentNullException("value"); }

            WatermarkTextBoxOwner.Text = value;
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
            // The localized type is a lower-case phrase, while GetClassNameCore returns the exact
            // type name.
            return "rad watermark textbox";
        }

        protected override string GetClassNameCore()
        {
            return "RadWatermarkTextBox";
        }
        #endregion
    }
}
