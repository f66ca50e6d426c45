/*
 * Sorts items by a named member. Member is a dependency property whose change callback raises the
 * descriptor's PropertyChanged. The sort key is a member-access expression built for Member, and
 * ToSortDescription maps the descriptor back to a SortDescription. Equality looks only at Member.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Windows;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data
{
    public class SortDescriptor : SortDescriptorBase, IEquatable<SortDescriptor>
    {
        public static readonly DependencyProperty MemberProperty =
            DependencyProperty.Register("Member", typeof(string), typeof(SortDescriptor),
            new PropertyMetadata(OnMemberPropertyChanged));

        public string Member
        {
            get { return (string)this.GetValue(MemberProperty); }
            set { this.SetValue(MemberProperty, value); }
        }


        private static void OnMemberPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SortDescriptor sortDescriptor = sender as SortDescriptor;
            if (sortDescriptor != null)
            {
                // Relays the dependency property change to INotifyPropertyChanged listeners.
                sortDescriptor.OnPropertyChanged("Member");
            }
        }


        protected override System.Linq.Expressions.Expression CreateSortKeyExpression(ParameterExpression parameterExpression)
        {
            // The builder is given object as the expected type, and this descriptor's options are
            // copied in before the expression is built.
            var builder = ExpressionBuilderFactory.MemberAccess(parameterExpression.Type, typeof(object), Member);
            builder.ParameterExpression = parameterExpression;
            builder.Options.CopyFrom(this.ExpressionBuilderOptions);
            return builder.CreateMemberAccessExpression();
        }

        internal override SortDescription? ToSortDescription()
        {
            return new SortDescription() { PropertyName = this.Member, Direction = this.SortDirection };
        }

        public bool Equals(SortDescriptor other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Direction is ignored, and two distinct descriptors with a null Member are never
            // equal.
            return other != null && this.Member == other.Member && this.Member != null;
        }
    }
}
