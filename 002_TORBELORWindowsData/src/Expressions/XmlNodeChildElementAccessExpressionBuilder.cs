/*
 * Reads an XmlNode's child element as the member. The built expression calls
 * XmlNodeExtensions.ChildElementInnerText with the member name as a constant, so "Price" reads the
 * inner text of the node's first Price child, typed as string.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class XmlNodeChildElementAccessExpressionBuilder : MemberAccessExpressionBuilderBase
    {
        static readonly MethodInfo ChildElementInnerTextMethod = typeof(XmlNodeExtensions).GetMethod("ChildElementInnerText", new Type[] { typeof(XmlNode), typeof(string) });

        public XmlNodeChildElementAccessExpressionBuilder(string memberName)
            : base(typeof(XmlNode), memberName)
        {
        }

        protected override Expression CreateMemberAccessExpressionOverride()
        {
            var memberNameExpression = Expression.Constant(this.MemberName);
            return Expression.Call(ChildElementInnerTextMethod, this.ParameterExpression, memberNameExpression);
        }
    }
}
