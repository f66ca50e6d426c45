/*
 * Carries one property name and its value for the XML item-status serializer, which omits the
 * Value attribute when the value is null.
 */
namespace TORBELOR.Windows.Automation.Peers {

    /// <summary>
    /// Mutable struct: changing a copy read from a list leaves the list's element unchanged.
    /// </summary>
    internal struct PropertyValuePair {
        string propertyName;
        object propertyValue;
        public PropertyValuePair(string propertyName, object propertyValue) {
            this.propertyName = propertyName;
            this.propertyValue = propertyValue;
        }

        public string PropertyName {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }
        public object PropertyValue {
            get { return this.propertyValue; }
            set { this.propertyValue = value; }
        }
    }
}
