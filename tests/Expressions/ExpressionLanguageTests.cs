/*
 * Formula text is parsed into expression nodes by a parser model, and a translator model then
 * turns those nodes into a lambda over given variables and parameters, which the tests compile and
 * invoke. The parser reports broken text through its events and HasErrors. The translator reports
 * type and member errors as source spans and leaves its result null instead of throwing. The async
 * test swaps in a synchronization context that queues posted callbacks, so each completion is
 * delivered only when the test runs it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using TORBELOR.Expressions;
using TORBELOR.Expressions.Engine;
using Xunit;

namespace TORBELOR.Tests.Expressions
{
    public class ExpressionLanguageTests
    {
        public class Item
        {
            public decimal Price { get; set; }
            public string Name { get; set; }
        }

        private static ExpressionNode Parse(string text)
        {
            using (var model = new ExpressionParserModel())
            {
                model.ExpressionText = text;
                Assert.False(model.HasErrors);
                return model.Expression;
            }
        }

        /// <summary>
        /// The error handler is attached before TranslateExpression, so spans raised during
        /// translation land in the caller's list.
        /// </summary>
        private static ExpressionTranslatorModel Translate(string text, List<SourceSpan> errors, params VariableDefinition[] parameters)
        {
            var model = new ExpressionTranslatorModel(new ExpressionEngine());
            model.ErrorReported += (sender, e) => errors.Add(e.Span);
            model.TranslateExpression(Parse(text), parameters);
            return model;
        }

        /// <summary>
        /// Each start is the zero-based offset of the first error span: 8 is the end of "Price * ",
        /// where an operand is missing, and 6 is the spot of the '(' left open, the '#' or the
        /// unclosed quote.
        /// </summary>
        [Theory]
        [InlineData("Price * ", 8)]
        [InlineData("(Price", 6)]
        [InlineData("Price # 2", 6)]
        [InlineData("Price \"abc", 6)]
        public void ParserModelReportsTheSpanOfABrokenFormula(string text, int errorStart)
        {
            var spans = new List<SourceSpan>();
            var parsedWithErrors = false;
            using (var model = new ExpressionParserModel())
            {
                model.ErrorReported += (sender, e) => spans.Add(e.Span);
                model.ExpressionParsed += (sender, e) => parsedWithErrors = e.HasErrors;
                model.ExpressionText = text;

                Assert.True(model.HasErrors);
                Assert.True(parsedWithErrors);
                Assert.True(spans[0].IsValid);
                Assert.Equal(errorStart, spans[0].Start);
                // Parsing goes on past the error: the name before it is kept.
                Assert.Contains("Price", model.Expression.ToString());
            }
        }

        /// <summary>
        /// An unknown member marks only its name (Foo, 8 to 11), while a type error or an unknown
        /// function call marks the whole offending expression, such as "Name * 2" from 0 to 8.
        /// </summary>
        [Theory]
        [InlineData("Price + Foo", 8, 11)]
        [InlineData("Name * 2", 0, 8)]
        [InlineData("-Name", 0, 5)]
        [InlineData("Price && true", 0, 13)]
        [InlineData("Nothing(1)", 0, 10)]
        [InlineData("Max(Name)", 0, 9)]
        public void TranslatorModelReportsTypeErrorsAndUnknownMembersWithoutThrowing(string text, int start, int end)
        {
            var errors = new List<SourceSpan>();
            var model = Translate(text, errors, new ParameterDefinition(string.Empty, typeof(Item)));

            Assert.Null(model.TranslatedExpression);
            Assert.Equal(start, Assert.Single(errors).Start);
            Assert.Equal(end, errors[0].End);
        }

        /// <summary>
        /// Traced cases: "10 - 4 - 3" is (10 - 4) - 3 = 3, "-7 % 3" is -1 because the remainder
        /// keeps the dividend's sign, "1 / 0" is never evaluated because || stops at a true left
        /// side, and "1 + 2.5" promotes the int to double.
        /// </summary>
        [Theory]
        [InlineData("2 + 3 * 4 == 14", true)]
        [InlineData("(2 + 3) * 4", 20)]
        [InlineData("10 - 4 - 3", 3)]
        [InlineData("-7 % 3", -1)]
        [InlineData("!(1 > 2) || 1 / 0 == 0", true)]
        [InlineData("1 + 2.5", 3.5)]
        [InlineData("\"n\\\"\" + 1 + null", "n\"1")]
        [InlineData("Max(1, 2.5) + Abs(-2)", 4.5)]
        [InlineData("Price * 2 >= 5 && Name == null", true)]
        [InlineData("it.Price + 1.5 != 4", false)]
        [InlineData("rate * 2", 0.5)]
        public void FormulasFollowCSharpPrecedenceAndPromotion(string text, object expected)
        {
            var errors = new List<SourceSpan>();
            var item = new Item { Price = 2.5m };
            var model = Translate(text, errors,
                new VariableDefinition("rate", 0.25),
                new ParameterDefinition("it", typeof(Item)),
                new ParameterDefinition(string.Empty, typeof(Item)));

            Assert.Empty(errors);
            // The two arguments match the two ParameterDefinitions; rate is a VariableDefinition
            // carrying its own value 0.25, so it isn't passed, and "rate * 2" gives 0.5.
            Assert.Equal(expected, model.TranslatedExpression.Compile().DynamicInvoke(item, item));
            // ToString gives the formula back.
            Assert.Equal(text, Parse(text).ToString());
        }

        private class QueuingContext : SynchronizationContext
        {
            internal readonly BlockingCollection<Tuple<SendOrPostCallback, object>> Posted = new BlockingCollection<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Posted.Add(Tuple.Create(d, state));
            }
        }

        [Fact]
        public void AsyncTranslationAcceptsANewRequestWhileTheLastIsBusy()
        {
            var previous = SynchronizationContext.Current;
            var context = new QueuingContext();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var model = new ExpressionTranslatorModel(new ExpressionEngine());
                model.TranslateExpressionAsync(Parse("1 + 1"));
                // The first run has finished its work, but its completion is not yet delivered, so its worker is still busy.
                SpinWait.SpinUntil(() => context.Posted.Count == 1, 10000);
                // The second request arrives while the first run's completion still sits in the
                // queue, and the test expects the model to take it.
                model.TranslateExpressionAsync(Parse("2 + 3"));

                for (var i = 0; i < 2; i++)
                {
                    Tuple<SendOrPostCallback, object> posted;
                    Assert.True(context.Posted.TryTake(out posted, 10000));
                    posted.Item1(posted.Item2);
                }

                // The final result must come from the later request, 2 + 3, even though the first
                // completion was delivered before it; the lambda takes no arguments because no
                // parameters were given.
                Assert.Equal(5, model.TranslatedExpression.Compile().DynamicInvoke());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
