/*
 * Attribute, allowed once per class and inherited by subclasses, that holds a category title fixed
 * when it is constructed.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class TORBELORToolboxCategoryAttribute : Attribute
    {
        public string CategoryTitle { get; private set; }

        public TORBELORToolboxCategoryAttribute(String categoryTitle)
        {
            this.CategoryTitle = categoryTitle;
        }
    }


}
