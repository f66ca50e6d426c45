/*
 * Holds one enum member's value, its required name, and an optional description and short name,
 * and picks from these the text to display.
 */
using System;

namespace TORBELOR.Windows.Data {
    public class EnumMemberViewModel {
        readonly object value;
        readonly string name;
        readonly string description;
        readonly string displayShortName;

        /// <summary>
        /// Value may be null, but name must be non-null and non-empty: null throws
        /// ArgumentNullException and "" throws ArgumentException.
        /// </summary>
        public EnumMemberViewModel(object value, string name, string description) {
            this.value = value;
            if(name == null) {
                throw new ArgumentNullException("name");
            }
            if(string.IsNullOrEmpty(name)) {
                throw new ArgumentException("name should be a non-empty string.");
            }
            this.name = name;
            this.description = description;
        }

        public EnumMemberViewModel(object value, string name, string description, string displayShortName)
            : this(value, name, description) {
            this.displayShortName = displayShortName;
        }

        public object Value { get { return value; } }
        public string Name { get { return name; } }
        public string Description { get { return description; } }
        public string DisplayShortName { get { return displayShortName; } }

        /// <summary>
        /// Returns the first non-null of short name, description and name. For example, a
        /// description "Dark red" with no short name yields "Dark red". An empty short name still
        /// wins, because only null is skipped.
        /// </summary>
        public string DisplayName {
            get {
                if(DisplayShortName != null) {
                    return DisplayShortName;
                }
                if(Description != null) {
                    return Description;
                }
                return Name;
            }
        }

        public override string ToString() {
            return DisplayName;
        }
    }
}
