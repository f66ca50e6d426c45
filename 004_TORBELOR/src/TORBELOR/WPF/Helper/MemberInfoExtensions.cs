/*
 * Reads display metadata from a member's attributes: the Description text, and the Display
 * attribute's short name and order. Each method returns null when the attribute is absent, and
 * none looks at inherited attributes, because each passes false for inherit.
 */
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace TORBELOR.WPF.Helper
{
    internal static class MemberInfoExtensions
    {
        public static string Description(this MemberInfo memberInfo)
        {
            var descriptionAttribute = memberInfo.GetCustomAttribute<DescriptionAttribute>(false);

            if (descriptionAttribute == null)
                return null;

            return descriptionAttribute.Description;
        }

        public static string DisplayShortName(this MemberInfo memberInfo)
        {
            var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(false);

            if (displayAttribute == null)
            {
                return null;
            }

            return displayAttribute.GetShortName();
        }

        public static int? DisplayOrder(this MemberInfo memberInfo)
        {
            var displayAttribute = memberInfo.GetCustomAttribute<DisplayAttribute>(false);

            if (displayAttribute == null)
            {
                return null;
            }

            // GetOrder gives null when the Display attribute sets no Order, so such members sort
            // like those with no attribute at all.
            return displayAttribute.GetOrder();
        }
    }
}
