/*
 * Automation peer for RadRangeBase controls. It reports the fixed class name and help text
 * "RadRangeBase". Its item status is XML built from the shared control properties followed by six
 * range settings in a fixed order: LargeChange, Maximum, Minimum, SmallChange, Value and
 * AutoReverse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers {
    public class RadRangeBaseAutomationPeer : TORBELOR.Windows.Controls.Automation.Peers.RadRangeBaseAutomationPeer {

        public RadRangeBaseAutomationPeer(TORBELOR.Windows.Controls.RadRangeBase owner)
            : base(owner) {
            // This check runs after the base constructor has already received the owner, so the
            // base class sees a null owner before this exception is thrown.
            if (owner == null) {
                throw new ArgumentNullException("owner");
            }
        }

        private TORBELOR.Windows.Controls.RadRangeBase RadRangeBaseOwner { get { return Owner as TORBELOR.Windows.Controls.RadRangeBase; } }

        protected override string GetClassNameCore() {
            return "RadRangeBase";
        }

        protected override string GetHelpTextCore() {
            return "RadRangeBase";
        }

        /// <summary>
        /// There is no null check on rangeBase: the constructor rejects a null owner, and its
        /// parameter type means the cast always matches.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore() {
            Controls.RadRangeBase rangeBase = RadRangeBaseOwner;
            List<PropertyValuePair> propertyValuePairs = PropertyValuePairExtensions.ListControlProperties(rangeBase);
            propertyValuePairs.Add(new PropertyValuePair("LargeChange", rangeBase.LargeChange));
            propertyValuePairs.Add(new PropertyValuePair("Maximum", rangeBase.Maximum));
            propertyValuePairs.Add(new PropertyValuePair("Minimum", rangeBase.Minimum));
            propertyValuePairs.Add(new PropertyValuePair("SmallChange", rangeBase.SmallChange));
            propertyValuePairs.Add(new PropertyValuePair("Value", rangeBase.Value));
            propertyValuePairs.Add(new PropertyValuePair("AutoReverse", rangeBase.AutoReverse));
            return propertyValuePairs;
        }

        protected override string GetItemStatusCore() {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }
    }
}
