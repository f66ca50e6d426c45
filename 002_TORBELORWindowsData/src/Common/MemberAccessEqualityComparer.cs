/*
 * Treats two parameterless lambdas as equal when their bodies have the same node type and their
 * member expressions share the same member name and type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data.Common
{
    class MemberAccessEqualityComparer : IEqualityComparer<Expression<Func<object>>>
    {
        public bool Equals(Expression<Func<object>> x, Expression<Func<object>> y)
        {
            if (x.Body.NodeType == y.Body.NodeType)
            {
                var xMemberExpression = x.AsMemberExpression();
                var yMemberExpression = y.AsMemberExpression();
                if (xMemberExpression == null || yMemberExpression == null)
                    return false;
                return xMemberExpression.Member.Name == yMemberExpression.Member.Name && xMemberExpression.Type == yMemberExpression.Type;
            }

            return false;
        }

        public int GetHashCode(Expression<Func<object>> obj)
        {
            // The hash leaves out the name, so members with equal name and type hash alike, while
            // different names of one type only share a bucket. A lambda with no member expression
            // hashes to 0.
            var memberExpression = obj.AsMemberExpression();
            if (memberExpression == null)
                return 0;

            return obj.NodeType.GetHashCode() ^ memberExpression.NodeType.GetHashCode() ^ memberExpression.Type.GetHashCode();
        }
    }
}
