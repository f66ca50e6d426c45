/*
 * Checks the query extensions that turn descriptor objects into LINQ operations over an untyped
 * IQueryable. The operations covered are filtering by member name and operator, combining filters
 * in composites, following dotted member paths that may hit null, sorting by several keys,
 * grouping with aggregates, projecting with select descriptors, and applying the same filters and
 * sorts to DataRow sequences. People supplies four fixed rows, and Names flattens any result back
 * to name strings for comparison.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using TORBELOR.Windows.Data;
using TORBELOR.Windows.Data.Expressions;
using Xunit;

namespace TORBELOR.Tests.Data
{
    public class Address
    {
        public string City { get; set; }
    }

    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public string Team { get; set; }
        public Address Address { get; set; }
    }

    public class QueryTests
    {
        /// <summary>
        /// A new list is built on every call. Cid has a null Address, and bob and Dee share age 25;
        /// the null-path, sort and group tests depend on these values.
        /// </summary>
        private static IQueryable People()
        {
            return new List<Person>
            {
                new Person { Name = "Ann", Age = 34, Team = "A", Address = new Address { City = "Paris" } },
                new Person { Name = "bob", Age = 25, Team = "B", Address = new Address { City = "Rome" } },
                new Person { Name = "Cid", Age = 41, Team = "A", Address = null },
                new Person { Name = "Dee", Age = 25, Team = "A", Address = new Address { City = "Paris" } },
            }.AsQueryable();
        }

        private static string[] Names(IQueryable query)
        {
            return query.Cast<Person>().Select(p => p.Name).ToArray();
        }

        [Fact]
        public void FiltersByDescriptorsAndComposites()
        {
            // Only Ann (34) and Cid (41) are older than 30.
            Assert.Equal(new[] { "Ann", "Cid" }, Names(People().Where(new IFilterDescriptor[] { new FilterDescriptor("Age", FilterOperator.IsGreaterThan, 30) })));
            // Case-insensitive by default; "B" matches "bob".
            Assert.Equal(new[] { "bob" }, Names(People().Where(new[] { new FilterDescriptor("Name", FilterOperator.StartsWith, "B") })));
            // With the fourth argument set, the match is case-sensitive and "bob" no longer starts
            // with "B".
            Assert.Empty(Names(People().Where(new[] { new FilterDescriptor("Name", FilterOperator.StartsWith, "B", true) })));

            var and = new CompositeFilterDescriptor { LogicalOperator = FilterCompositionLogicalOperator.And };
            // Team A with Age at most "34" keeps Ann (34) and Dee (25) and drops Cid (41), even
            // though the value is given as a string.
            Fill(and.FilterDescriptors, new FilterDescriptor("Team", FilterOperator.IsEqualTo, "A"), new FilterDescriptor("Age", FilterOperator.IsLessThanOrEqualTo, "34"));
            Assert.Equal(new[] { "Ann", "Dee" }, Names(People().Where(new IFilterDescriptor[] { and })));

            var or = new CompositeFilterDescriptorCollection { LogicalOperator = FilterCompositionLogicalOperator.Or };
            // Cid matches the age test; bob matches only because "O" is compared
            // case-insensitively. Ann and Dee match neither.
            Fill(or, new FilterDescriptor("Age", FilterOperator.IsEqualTo, 41), new FilterDescriptor("Name", FilterOperator.Contains, "O"));
            Assert.Equal(new[] { "bob", "Cid" }, Names(People().Where(or)));
            // The doubled parentheses around the first condition come from the nested collection
            // that Fill wraps it in.
            Assert.Equal("((Age IsEqualTo 41)) OR (Name Contains O)", or.ToString());
        }

        /// <summary>
        /// Mono's DependencyObject.Equals throws, and a filter collection compares each new descriptor
        /// with those it holds; so the first descriptor goes in through a nested collection.
        /// </summary>
        private static void Fill(FilterDescriptorCollection target, FilterDescriptor first, FilterDescriptor second)
        {
            target.Add(new CompositeFilterDescriptorCollection { first });
            target.Add(second);
        }

        [Fact]
        public void ReadsNestedMemberPathsLiftingNulls()
        {
            // The lowercase "paris" still matches "Paris", and Cid's null Address gives no match
            // instead of an exception.
            Assert.Equal(new[] { "Ann", "Dee" }, Names(People().Where(new[] { new FilterDescriptor("Address.City", FilterOperator.IsEqualTo, "paris") })));
            // IsNull compares against no value, so UnsetValue fills the value slot. Only Cid has a
            // null City along the path, because his Address is null.
            Assert.Equal(new[] { "Cid" }, Names(People().Where(new[] { new FilterDescriptor("Address.City", FilterOperator.IsNull, OperatorValueFilterDescriptorBase.UnsetValue) })));
            // A step that fails (index past the end) gives null, not the object the path had reached.
            var people = People().Cast<Person>().ToArray();
            // A path can begin with an indexer step, which is applied to the array itself.
            Assert.Equal("Paris", new PropertyPathDescriptor("[0].Address.City", typeof(Person[])).GetValue(people));
            Assert.Null(new PropertyPathDescriptor("[4].Address.City", typeof(Person[])).GetValue(people));
        }

        [Fact]
        public void UnsetFilterValueGivesNoFilter()
        {
            var source = People();
            var unset = new FilterDescriptor { Member = "Name" };
            // With no value set, the descriptor is inactive and Where returns the very same source
            // object rather than a wrapped query.
            Assert.False(unset.IsActive);
            Assert.Same(source, source.Where(new[] { unset }));

            var onlyUnset = new CompositeFilterDescriptorCollection { unset };
            // A composite that holds only inactive descriptors yields null instead of a filter
            // function.
            Assert.Null(onlyUnset.GetFilterFunction(typeof(Person)));
            // Next to an active filter, the inactive composite adds no condition, so the result
            // behaves as Age != 25 alone.
            var filters = new CompositeFilterDescriptorCollection { onlyUnset, new FilterDescriptor("Age", FilterOperator.IsNotEqualTo, 25) };
            var filter = filters.GetFilterFunction(typeof(Person));
            Assert.True(filter(new Person { Age = 30 }));
            Assert.False(filter(new Person { Age = 25 }));
        }

        [Fact]
        public void SortsByDescriptorsInOrder()
        {
            var sorted = People().Sort(new ISortDescriptor[]
            {
                new SortDescriptor { Member = "Age" },
                new SortDescriptor { Member = "Name", SortDirection = ListSortDirection.Descending },
            });
            // Age ascending puts Cid last and Ann third. bob and Dee tie at 25, and under Name
            // descending Dee comes first, which a plain ordinal comparison would not give, since
            // 'b' sorts after 'D' there.
            Assert.Equal(new[] { "Dee", "bob", "Ann", "Cid" }, Names(sorted));
        }

        [Fact]
        public void GroupsIntoAggregateFunctionsGroupsWithCounts()
        {
            var byTeam = new GroupDescriptor { Member = "Team" };
            // FunctionName is the key by which the result is later looked up on a group.
            var count = new AggregateFunction<Person, int> { FunctionName = "People", AggregationExpression = people => people.Count() };
            byTeam.AggregateFunctions.Add(count);
            // This descriptor groups by a lambda instead of a member name, and Descending orders
            // the subgroup keys as 41, 34, 25.
            var byAge = new GroupDescriptor<Person, int, int> { GroupingExpression = p => p.Age, SortDirection = ListSortDirection.Descending };

            // The first descriptor forms the outer groups and the second forms subgroups inside
            // each of them.
            var groups = People().GroupBy(new IGroupDescriptor[] { byTeam, byAge }).Cast<AggregateFunctionsGroup>().ToList();

            Assert.Equal(new object[] { "A", "B" }, groups.Select(g => g.Key).ToArray());
            Assert.Equal(new[] { 3, 1 }, groups.Select(g => g.ItemCount).ToArray());
            // Team A holds Ann, Cid and Dee, so the count is 3.
            Assert.Equal(3, groups[0].GetAggregateResults(byTeam.AggregateFunctions)["People"].Value);
            Assert.True(groups[0].HasSubgroups);
            var teamA = groups[0].Items.Cast<AggregateFunctionsGroup>().ToList();
            Assert.Equal(new object[] { 41, 34, 25 }, teamA.Select(g => g.Key).ToArray());
            // Dee is the only member of team A aged 25; bob is in team B.
            Assert.Equal("Dee", ((Person)teamA[2].Items.Cast<object>().Single()).Name);

            var byCity = new GroupDescriptorCollectionExpressionBuilder(People(), new IGroupDescriptor[] { new GroupDescriptor { Member = "Address.City" } });
            // With null lifting off, grouping by Address.City reaches Cid's null Address and
            // throws NullReferenceException.
            byCity.Options.LiftMemberAccessToNull = false;
            Assert.Throws<System.NullReferenceException>(() => byCity.CreateQuery().Cast<object>().ToList());

            var total = People().Aggregate(new AggregateFunction<Person, int> { AggregationExpression = people => people.Sum(p => p.Age) });
            // The ages sum as 34 + 25 + 41 + 25 = 125 over 4 items.
            Assert.Equal(125, total[0].Value);
            Assert.Equal(4, total[0].ItemCount);
        }

        [Fact]
        public void ProjectsWithSelectDescriptors()
        {
            var select = new SelectDescriptorCollection();
            select.Add(new SelectDescriptor { SourceMemberName = "Name", ProjectedMemberName = "Who", ProjectedMemberType = typeof(string) });
            select.Add(new SelectDescriptor { SourceMemberName = "Address.City", ProjectedMemberName = "Where", ProjectedMemberType = typeof(string) });

            // ToString on each projected object lists the projected names and values in braces.
            var projected = People().Select(select).Cast<object>().Select(o => o.ToString()).ToArray();

            Assert.Equal("{Who=Ann, Where=Paris}", projected[0]);
            // Cid's null Address gives an empty Where value rather than an exception.
            Assert.Equal("{Who=Cid, Where=}", projected[2]);
        }

        [Fact]
        public void FiltersAndSortsDataRows()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Age", typeof(int));
            table.Rows.Add("Ann", 34);
            table.Rows.Add("Bob", 25);
            table.Rows.Add("Cid", 41);
            // DataRow has no Name or Age properties, so these descriptors must resolve the names
            // as column names.
            var rows = table.AsEnumerable().AsQueryable();

            var filtered = rows.Where(new[] { new FilterDescriptor("Age", FilterOperator.IsGreaterThanOrEqualTo, 30) })
                .Sort(new[] { new SortDescriptor { Member = "Name", SortDirection = ListSortDirection.Descending } });

            // Age of at least 30 keeps Ann and Cid, and Name descending puts Cid first.
            Assert.Equal(new[] { "Cid", "Ann" }, filtered.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray());
        }
    }
}
