/*
 * Provides a configurable automation peer for any FrameworkElement. Each Core override returns a
 * settable property, so callers can change the name, control type, class name or localized type
 * after construction.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    internal class SimpleGroupAutomationPeer : FrameworkElementAutomationPeer
    {
        public SimpleGroupAutomationPeer(FrameworkElement owner) : base(owner)
        {
            // Defaults are an empty name, the Group control type, the owner's runtime type name
            // and the enum's text. LocalizedControlType is copied only once here, so a later
            // change to AutomationControlType does not update it.
            Name = string.Empty;
            AutomationControlType = AutomationControlType.Group;
            ClassName = owner.GetType().Name;
            LocalizedControlType = AutomationControlType.ToString();
        }

        public string Name { get; set; }

        public string LocalizedControlType { get; set; }
        
        public AutomationControlType AutomationControlType { get; set; }
        
        public string ClassName { get; set; }

        protected override string GetNameCore()
        {
            return Name;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return LocalizedControlType;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType;
        }

        protected override string GetClassNameCore()
        {
            return ClassName;
        }
    }
}
