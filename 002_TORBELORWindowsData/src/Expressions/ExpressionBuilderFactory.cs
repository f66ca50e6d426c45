/*
 * Chooses how a member of an item is read: a data row column, the text of an XML child element, a
 * run-time lookup for items whose members are known only at run time (dynamic objects, objects
 * describing themselves, items typed as object), or a statically typed member path. "." and an
 * empty name mean the item itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml;

namespace TORBELOR.Windows.Data.Expressions
{
    internal static class ExpressionBuilderFactory
    {
        public static MemberAccessExpressionBuilderBase MemberAccess(Type itemType, Type memberType, string memberName)
        {
            if (!DataFieldDescriptorExtensions.IsPropertyPathValid(memberName))
            {
                memberName = string.Empty;
            }

            if (typeof(DataRow).IsAssignableFrom(itemType))
            {
                return new DataRowFieldAccessExpressionBuilder(memberType ?? typeof(object), memberName);
            }

            if (typeof(XmlNode).IsAssignableFrom(itemType))
            {
                return new XmlNodeChildElementAccessExpressionBuilder(memberName);
            }

            if (itemType == typeof(object) || itemType.IsDynamicMetaObjectProvider() || typeof(ICustomTypeDescriptor).IsAssignableFrom(itemType))
            {
                return memberType == null
                    ? new DynamicPropertyAccessExpressionBuilder(itemType, memberName)
                    : new DynamicPropertyAccessExpressionBuilder(itemType, memberName, memberType);
            }

            return new PropertyAccessExpressionBuilder(itemType, memberName, memberType);
        }
    }
}
