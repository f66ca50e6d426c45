/*
 * Exposes a string filter editor to UI Automation as an editable text field whose Value pattern
 * reads and writes the editor's Text. The automation name comes from the editor's Name, from its
 * data context, or from its position among sibling editors. GetAutomationIdCore prefers a cached
 * id and otherwise reuses GetNameCore, so both identifiers follow the same rules. The item status
 * joins case sensitivity, match-case visibility and text with "!#" separators, then appends the
 * base control's status.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

using System.Linq;
using TORBELOR.Windows.Controls;
using System.Collections.Generic;
using System.Text;
using TORBELOR.Windows.Controls.Filtering.Editors;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Establishes a class that exposes the <see cref="StringFilterEditor"/> that is queried and used by UI 
    /// Automation Client applications which want to take advantage of this accessibility framework.
    /// </summary>

    public class StringFilterEditorAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringFilterEditorAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="StringFilterEditor"/>.</param>
        public StringFilterEditorAutomationPeer(StringFilterEditor owner)
            : base(owner)
        {
        }
    
        private StringFilterEditor OwningStringFilterEditor
        {
            // Null when the owner is not a StringFilterEditor; GetNameCore, GetAutomationIdCore
            // and GetItemStatusCore test for that before use.
            get { return this.Owner as StringFilterEditor; }
        }

        /// <summary>
        /// Defines the help text for the <see cref="StringFilterEditor"/> type.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "StringFilterEditor";
        }

        /// <summary>
        /// Defines the <see cref="AutomationControlType"/> of the <see cref="StringFilterEditor"/> 
        /// control peer type. This value will be used to define the peer availability in the 
        /// UI Automation tree and to enable required interfaces such as rendering as a new peer element.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }

        protected override string GetClassNameCore()
        {
            // Uses the fixed type, so subclasses still report StringFilterEditor.
            return typeof(StringFilterEditor).Name;
        }

        protected override string GetNameCore()
        {
            if (OwningStringFilterEditor != null)
            { 
                string name = OwningStringFilterEditor.Name;
                // A non-empty explicit Name takes precedence over every derived name.
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }

                object dataContext = OwningStringFilterEditor.DataContext;
                if (dataContext != null)
                {
                    Type type = dataContext.GetType();
                    // The data context is matched by simple type name only, and its Member,
                    // Operator and Value properties are read by reflection, so a property that is
                    // absent or null adds an empty string.
                    if (type.Name == "SimpleFilterViewModel")
                    {
                        PropertyInfo propferetyName = type.GetProperty("Member");
                        PropertyInfo operatorName = type.GetProperty("Operator");
                        PropertyInfo valueName = type.GetProperty("Value");

                        var sb = new StringBuilder();
                        sb.Append("SFE_");
                        // Parts are joined with no separator. For example, Member "Title",
                        // Operator "Contains" and Value "ab" give "SFE_TitleContainsab".
                        sb.Append(propferetyName != null && propferetyName.GetValue(dataContext, null) != null ? propferetyName.GetValue(dataContext, null).ToString() : string.Empty);
                        sb.Append(operatorName != null && operatorName.GetValue(dataContext, null) != null ? operatorName.GetValue(dataContext, null).ToString() : string.Empty);
                        sb.Append(valueName != null && valueName.GetValue(dataContext, null) != null ? valueName.GetValue(dataContext, null).ToString() : string.Empty);
                        return sb.ToString();
                    }
                    else if (type.Name == "FilterDescriptorViewModel")
                    {
                        // The search scope is the first element from GetParents whose type is
                        // named FilteringControl.
                        var filteringParent = this.OwningStringFilterEditor.GetParents().FirstOrDefault(p => p.GetType().Name == "FilteringControl");
                        if (filteringParent != null)
                        {
                            var stringFilterEditors = filteringParent.ChildrenOfType<StringFilterEditor>();
                            if (stringFilterEditors != null && stringFilterEditors.Contains(this.OwningStringFilterEditor))
                            {
                                // The index is the editor's position in the ChildrenOfType
                                // sequence, so the second editor becomes "SFE_1"; the name shifts
                                // if editors before it are added or removed.
                                int idx = stringFilterEditors.ToList().IndexOf(this.OwningStringFilterEditor);
                                return string.Format("SFE_{0}", idx);
                            }
                        }                       
                    }
                }

                // Fallback for a missing data context, an unrecognized context type, or no
                // matching FilteringControl ancestor that contains this editor.
                return "StringFilterEditor";
            }

            // Reached only when the owner is not a StringFilterEditor.
            return string.Empty;
        }

        protected override string GetAutomationIdCore()
        {
            // A non-empty cached id wins, so the id stays fixed even when the derived name would
            // change.
            if (OwningStringFilterEditor != null && !string.IsNullOrEmpty(OwningStringFilterEditor.CachedAutomationId))
            {
                return OwningStringFilterEditor.CachedAutomationId;
            }

            if (OwningStringFilterEditor != null)
            {
                // Otherwise the id equals the name, which can vary with the data context or the
                // editor's position.
                return this.GetNameCore();
            }

            // Returned only when the owner is not a StringFilterEditor.
            return "StringFilterEditor";
        }

        protected override string GetItemStatusCore()
        {
            if (OwningStringFilterEditor != null)
            {
                StringBuilder sb = new StringBuilder();
                // For example, a case-sensitive editor with a visible match-case option and text
                // "abc" produces "True!#Visible!#abc!#" before the base status; null text leaves
                // an empty field between separators.
                sb.Append(string.Format("{0}!#", OwningStringFilterEditor.IsCaseSensitive.ToString()));
                sb.Append(string.Format("{0}!#", OwningStringFilterEditor.MatchCaseVisibility.ToString()));
                sb.Append(string.Format("{0}!#", OwningStringFilterEditor.Text != null ? OwningStringFilterEditor.Text.ToString() : string.Empty));

                sb.Append(OwningStringFilterEditor.GetBaseControlItemStatus());
                return sb.ToString();
            }

            return string.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var peers = base.GetChildrenCore();
            peers.Any(t => t.GetType() == typeof(TextBoxAutomationPeer));
            return peers;
        }

        /// <summary>
        /// Returning this for Value makes the IValueProvider members below reachable by clients.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Value)
                return this;

            return base.GetPattern(patternInterface);
        }

        #region IValueProvider Members

        public bool IsReadOnly
        {
            // Mirrors IsEnabled: a disabled editor reports read-only.
            get { return !OwningStringFilterEditor.IsEnabled; }
        }

        public void SetValue(string value)
        {
            // Writes straight to Text, so any behaviour of the Text setter applies to automation
            // input too.
            OwningStringFilterEditor.Text = value;
        }

        public string Value
        {
            get { return OwningStringFilterEditor.Text; }
        }

        #endregion
    }
}
