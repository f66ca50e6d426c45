/*
 * Holds SortDirection as a dependency property that defaults to Ascending and raises
 * PropertyChanged when it changes. It also builds the sort key expression for an item. The public
 * CreateSortKeyExpression checks that its argument is a ParameterExpression and passes it to the
 * protected overload that subclasses override. By default the key is the item itself, and
 * ToSortDescription returns null unless overridden.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    public abstract class SortDescriptorBase : DescriptorBase, ISortDescriptor
    {
        public virtual System.Linq.Expressions.Expression CreateSortKeyExpression( System.Linq.Expressions.Expression itemExpression )
        {
            var parameterExpression = itemExpression as ParameterExpression;

            // Any other expression kind is rejected with ArgumentException.
            if( parameterExpression == null )
                throw new ArgumentException( "Parameter should be of type ParameterExpression", "itemExpression");

            return CreateSortKeyExpression( parameterExpression );
        }

        protected virtual System.Linq.Expressions.Expression CreateSortKeyExpression( ParameterExpression parameterExpression )
        {
            // Without an override, items are sorted by their own value.
            return parameterExpression;
        }


        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.Register( "SortDirection", typeof( ListSortDirection ), typeof( SortDescriptorBase ),
            new PropertyMetadata( ListSortDirection.Ascending, OnSortDirectionPropertyChanged ) );

        public virtual ListSortDirection SortDirection
        {
            get { return (ListSortDirection)this.GetValue(SortDirectionProperty); }
            set { this.SetValue(SortDirectionProperty, value); }
        }


        private static void OnSortDirectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var descriptor = sender as SortDescriptorBase;
            if( descriptor != null )
            {
                descriptor.OnPropertyChanged( "SortDirection" );
            }
        }


        internal virtual SortDescription? ToSortDescription()
        {
            return null;
        }
    }
}
