using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// The HierarchyFilter class gets subsets of child data based on relationships
    /// between master and detail collection items.
    /// </summary>
    /// <typeparam name="TElement">Specifies the type of elements in the collection.</typeparam>
    internal class HierarchyFilter<TElement> : IHierarchyFilter
    {
        #region Fields

        /// <summary>
        /// The parent collection of the filter.
        /// </summary>
        private IEnumerable<TElement> dataSource;

        /// <summary>
        /// The items in the parent record.
        /// </summary>
        private IList<object> parentRecordValues;

        /// <summary>
        /// A collection of the property names on which to relate master/detail.
        /// </summary>
        private IList<FieldDescriptorNamePair> fieldNames;

        /// <summary>
        /// Holds the property descriptors.
        /// </summary>
        private PropertyDescriptorCollection propertyDescriptors;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Initializes a new instance of the HierarchyFilter class.
        /// </summary>
        public HierarchyFilter()
        {
        }

        /// <summary>
        /// Initializes the HierarchyFilter.
        /// </summary>
        /// <param name="data">The collection of data source items.</param>
        /// <param name="properties">The property descriptors of the data source items.</param>
        /// <param name="masterRecordValues">The values of the master row.</param>
        /// <param name="relationFieldNames">A collection of FieldDescriptorNamePair objects.</param>
        public void Initialize(IEnumerable data, PropertyDescriptorCollection properties, IList<object> masterRecordValues, IList<FieldDescriptorNamePair> relationFieldNames)
        {
            this.dataSource = data.AsGenericEnumerable().OfType<TElement>();
            this.parentRecordValues = masterRecordValues;
            this.fieldNames = relationFieldNames;
            this.propertyDescriptors = properties;
        }

        /// <summary>
        /// Returns a modified set of child data based on the master data record.
        /// </summary>
        /// <returns>A filtered collection of the child data.</returns>
        public IEnumerable FilteredCollection()
        {
            return FilteredData();
        }

        /// <summary>
        /// Creates an anonymous function for filtering the data based on the corresponding field name.
        /// </summary>
        /// <param name="properties">The collection of properties to use in filtering the data.</param>
        /// <param name="fieldName">The name of the corresponding field.</param>
        /// <returns>A function to filter data based on its element type.</returns>
        internal static Func<TElement, object> CreateFilterLambda(PropertyDescriptorCollection properties, string fieldName)
        {
            if (typeof(TElement) == typeof(DataRow))
            {
                return (r1) => { DataRow row = r1 as DataRow; return row[fieldName]; };
            }
            else if (typeof(TElement) == typeof(DataRowView))
            {
                return (r1) => { DataRowView row = r1 as DataRowView; return row[fieldName]; };
            }
            else if (typeof(TElement) == typeof(XmlNode))
            {
                return (r1) => { XmlNode node = r1 as XmlNode; return node[fieldName].InnerText; };
            }
            else if (typeof(TElement).IsBindableType())
            {
                return (r1) => r1;
            }
            else
            {
                // Assume an object of some sort.
                return (r1) => properties[fieldName].GetValue(r1);
            }
        }

        /// <summary>
        /// Retrieves the data based on the filtering criteria.
        /// </summary>
        /// <returns>An IEnumerable collection filtered.</returns>
        internal IEnumerable<TElement> FilteredData()
        {
            var source = this.dataSource;

            return source.Where(d => this.CompareValues(d));
        }

        /// <summary>
        /// Determines if the items in the master row match the relationship field names
        /// to filter the detail items.
        /// </summary>
        /// <param name="record">A record instance.</param>
        /// <returns>If all items match, true is returned.</returns>
        private bool CompareValues(TElement record)
        {
            bool areEqual = true;
            var i = 0;

            var childValueFuncs = this.fieldNames.Select(propName => CreateFilterLambda(this.propertyDescriptors, propName.ChildFieldDescriptorName)).ToArray();

            foreach (var value in this.parentRecordValues)
            {
                areEqual = object.Equals(childValueFuncs[i](record), value);

                if (!areEqual)
                {
                    break;
                }

                i++;
            }

            return areEqual;
        }

        #endregion Methods
    }
}
