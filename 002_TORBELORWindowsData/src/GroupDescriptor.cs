/*
 * Groups items by one named member. Setting Member raises a property-changed notification and, if
 * DisplayContent is still null, copies the new member name into it. The key is built as a
 * member-access expression on the supplied item parameter, using the descriptor's expression
 * builder options. It is then wrapped in a conversion to MemberType when one is set and the
 * accessed type is not compatible with it. For WPF views the same member name becomes a
 * PropertyGroupDescription, and equality also looks only at Member.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    public class GroupDescriptor : AggregatedGroupDescriptorBase, IEquatable<GroupDescriptor>
    {
        public static readonly DependencyProperty MemberProperty =
            DependencyProperty.Register(
                "Member",
                typeof(string),
                typeof(GroupDescriptor),
                new PropertyMetadata(OnMemberChanged));

        public virtual string Member
        {
            get => (string)GetValue(MemberProperty);
            set => SetValue(MemberProperty, value);
        }

        private static void OnMemberChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var groupDescriptor = (GroupDescriptor)sender;
            groupDescriptor.OnPropertyChanged("Member");
            // DisplayContent is filled only while it is null, so after the first member name (or
            // any content set explicitly) later Member changes leave it as it is.
            if (groupDescriptor.DisplayContent == null)
            {
                groupDescriptor.DisplayContent = args.NewValue;
            }
        }

        public virtual Type MemberType { get; set; }

        internal override System.ComponentModel.GroupDescription ToGroupDescription()
        {
            return new PropertyGroupDescription { PropertyName = Member };
        }

        public virtual bool Equals(GroupDescriptor other)
        {
            if (ReferenceEquals(this, other))
                return true;

            // MemberType is not compared, so two descriptors with the same Member but different
            // MemberType are equal; two distinct descriptors whose Member is null are never equal.
            return other != null
                && other.Member == this.Member
                && this.Member != null;
        }

        protected override System.Linq.Expressions.Expression CreateGroupKeyExpression(System.Linq.Expressions.ParameterExpression parameterExpression)
        {
            var builder = ExpressionBuilderFactory.MemberAccess(parameterExpression.Type, MemberType, Member);
            // The builder must use the caller's parameter, not one of its own, so the resulting
            // expression can be placed inside the caller's lambda.
            builder.ParameterExpression = parameterExpression;
            builder.Options.CopyFrom(ExpressionBuilderOptions);

            var memberAccessExpression = builder.CreateMemberAccessExpression();
            return EnsureCorrectMemberType(memberAccessExpression);
        }

        private System.Linq.Expressions.Expression EnsureCorrectMemberType(System.Linq.Expressions.Expression memberAccessExpression)
        {
            // The Convert node gives the key expression the type MemberType, so GetGroupKeyType
            // then reports MemberType rather than the member's declared type.
            if (MemberType != null && !memberAccessExpression.Type.IsCompatibleWith(MemberType))
            {
                return System.Linq.Expressions.Expression.Convert(memberAccessExpression, MemberType);
            }
            return memberAccessExpression;
        }
    }
}
