/*
 * A CategoryAttribute whose category text is passed through SR.GetString when the base class asks
 * for the localized name.
 */
using System;
using System.ComponentModel;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SRCategoryAttribute: CategoryAttribute
    {
        public SRCategoryAttribute(string category)
            : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return SR.GetString(value);
        }
    }
}
