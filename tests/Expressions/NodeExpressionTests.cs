/*
 * A type converter turns formula text into a NodeExpression, and ToLambda then builds a lambda
 * over a given item type. The tests compile that lambda and call it on plain objects and on a
 * DataRowView, whose columns are read through its descriptor properties.
 */
using System;
using System.Data;
using TORBELOR.Windows.Data;
using Xunit;

namespace TORBELOR.Tests.Expressions
{
    public class NodeExpressionTests
    {
        public class Item
        {
            public decimal Price { get; set; }
            public int Qty { get; set; }
            public string Name { get; set; }
        }

        private static NodeExpression Convert(string text)
        {
            // Context and culture are both null; a null converter result passes through the cast
            // as null.
            return (NodeExpression)new ExpressionTypeConverter().ConvertFrom(null, null, text);
        }

        [Fact]
        public void ConverterTurnsAFormulaIntoALambdaOverTheItem()
        {
            const string text = "Price * Qty > 100 && Name != \"\"";
            var expression = Convert(text);
            var filter = (Func<Item, bool>)expression.ToLambda(typeof(Item)).Compile();

            Assert.True(filter(new Item { Price = 30m, Qty = 4, Name = "a" }));
            Assert.False(filter(new Item { Price = 30m, Qty = 3, Name = "a" }));
            Assert.Equal(text, expression.ToString());
        }

        [Fact]
        public void BrokenFormulasGiveNull()
        {
            Assert.Null(Convert("Price * "));
            // Text that parses but names an unknown member still gives an expression, and only
            // ToLambda returns null.
            Assert.Null(Convert("Price * Foo").ToLambda(typeof(Item)));
        }

        [Fact]
        public void CustomTypeDescriptorItemsAreReadThroughTheirProperties()
        {
            var table = new DataTable();
            table.Columns.Add("Price", typeof(decimal));
            table.Rows.Add(2.5m);
            var row = table.DefaultView[0];

            var lambda = Convert("Price * 2").ToLambda(typeof(DataRowView), row);

            Assert.Equal(5.0m, lambda.Compile().DynamicInvoke(row));
        }
    }
}
