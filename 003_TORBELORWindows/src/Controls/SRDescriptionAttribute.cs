/*
 * A DescriptionAttribute that passes the text given to its constructor through SR.GetString once,
 * on the first read of Description. The result is stored as the description, and the replaced flag
 * keeps later reads from passing it through again.
 */
using System;
using System.ComponentModel;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SRDescriptionAttribute: DescriptionAttribute
    {
        public SRDescriptionAttribute(string description)
            : base(description)
        {
        }

        public override string Description
        {
            get
            {
                if (!this.replaced)
                {
                    this.replaced = true;
                    this.DescriptionValue = SR.GetString(base.Description);
                }
                return base.Description;
            }
        }

        private bool replaced;
    }
}
