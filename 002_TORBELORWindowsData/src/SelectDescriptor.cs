/*
 * Describes one projected member of a select: which member to read from the source item, and the
 * name and type it gets in the result. CreateSelectExpression turns that into a member-access
 * expression over a given parameter. When the types differ but are compatible, it converts the
 * expression to ProjectedMemberType. It also keeps the matching lambda in MemberAccessLambda.
 * Setters raise change notifications only when the value actually changes.
 */
using System;
using System.Text;
using System.Linq.Expressions;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    public class SelectDescriptor : DescriptorBase, ISelectDescriptor
    {
        private string sourceMemberName;
        private Type projectedMemberType;
        private string projectedMemberName;

        /// <summary>
        /// Set as a side effect of CreateSelectExpression and null until that method has run.
        /// </summary>
        internal LambdaExpression MemberAccessLambda { get; set; }

        public string SourceMemberName
        {
            get
            {
                // A null name reads as the empty string.
                return sourceMemberName == null ? string.Empty : sourceMemberName;
            }
            set
            {
                if( sourceMemberName != value )
                {
                    sourceMemberName = value;
                    OnPropertyChanged( "SourceMemberName" );
                }
            }
        }

        public Type ProjectedMemberType
        {
            get
            {
                // An unset type reads as object.
                return projectedMemberType == null ? typeof( object ) : projectedMemberType;
            }
            set
            {
                if( projectedMemberType != value )
                {
                    projectedMemberType = value;
                    OnPropertyChanged( "ProjectedMemberType" );
                }
            }
        }

        public string ProjectedMemberName
        {
            get
            {
                return projectedMemberName;
            }
            set
            {
                if( projectedMemberName != value )
                {
                    projectedMemberName = value;
                    OnPropertyChanged( "ProjectedMemberName" );
                }
            }
        }

        public virtual Expression CreateSelectExpression( Expression instance )
        {
            var parameterExpression = instance as ParameterExpression;

            // Only a parameter expression is accepted, since it also becomes the parameter of
            // MemberAccessLambda.
            if( parameterExpression == null )
                throw new ArgumentException( "Parameter should be of type ParameterExpression", "instance");

            var memberAccessExpressionBuilder = ExpressionBuilderFactory.MemberAccess( parameterExpression.Type, ProjectedMemberType, SourceMemberName);
            // Options are copied so the builder uses this descriptor's expression settings.
            memberAccessExpressionBuilder.Options.CopyFrom( ExpressionBuilderOptions );
            memberAccessExpressionBuilder.ParameterExpression = parameterExpression;
            var memberAccessExpression = memberAccessExpressionBuilder.CreateMemberAccessExpression();
            
            var selectExpression = ConvertExpressionType( memberAccessExpression );

            MemberAccessLambda = Expression.Lambda( selectExpression, new ParameterExpression[] { parameterExpression } );
            return selectExpression;
        }

        private Expression ConvertExpressionType(Expression memberAccessExpression)
        {
            // Example: an int member with ProjectedMemberType long becomes Convert(member, long)
            // when IsCompatibleWith reports the pair compatible. Equal types pass through
            // unchanged, and so do types it reports as incompatible.
            if ((memberAccessExpression.Type != ProjectedMemberType) && memberAccessExpression.Type.IsCompatibleWith(ProjectedMemberType))
            {
                return Expression.Convert(memberAccessExpression, ProjectedMemberType);
            }
            return memberAccessExpression;
        }
    }
}
