/*
 * Works out, for a bound data source, which property descriptors describe its items and what the
 * item type is, and returns both as a ListTypeData. GetListItemProperties tries the source shapes
 * in a fixed order: a Type, a list of object, a sequence of DataRow, a DataTable. It then unwraps
 * IQueryable, IListSource and ICollectionView before asking ITypedList or enumerating. An
 * enumerable is resolved by trying, in turn, an array's element type, ITypedList, the
 * IEnumerable<T> argument, a typed Item indexer and finally the first non-null item. Scalar item
 * types get a single FakePropertyDescriptor, and XML nodes get one descriptor per attribute and
 * per child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Linq;
using System.Data;
using System.Xml;
using System.Xml.Linq;

namespace TORBELOR.Windows.Data {
    static class ListBindingHelper {
        const string DataSourceDataMemberPropNotFound = "DataSource DataMember property not found";
        static Attribute[] browsableAttribute;


        /// <summary>
        /// A shared filter, created lazily, that keeps only browsable properties. Properties with
        /// no BrowsableAttribute match it, because true is that attribute's default; properties
        /// marked Browsable(false) are filtered out.
        /// </summary>
        static Attribute[] BrowsableAttributeList {
            get {
                if(browsableAttribute == null) {
                    browsableAttribute = new[] { new BrowsableAttribute(true) };
                }
                return browsableAttribute;
            }
        }
        /// <summary>
        /// A null source yields an empty collection and no item type. Each check below returns as
        /// soon as one shape matches, so the order decides which interpretation wins.
        /// </summary>
        internal static ListTypeData GetListItemProperties(object list) {
            if(list == null) {
                return new ListTypeData(new PropertyDescriptorCollection(null), null);
            }
            Type listAsType = list as Type;
            if(listAsType != null) {
                // For a Type, the properties come from the item type found by GetListItemType.
                // ItemType is set from GetElementType, so it is null unless the Type is an array.
                return new ListTypeData(GetListItemPropertiesByType(listAsType), listAsType.GetElementType());
            }
            IList listAsIList = list as IList;
            // A generic list whose first type argument is object says nothing about its items, so
            // the first item's runtime type is used; for example, a List<object> holding a
            // Customer gives Customer's properties. An empty list of this kind falls through to
            // the later checks.
            if((listAsIList != null) && list.GetType().IsGenericType && list.GetType().GetGenericArguments()[0] == typeof(object) && listAsIList.Count > 0) {
                object firstItem = listAsIList[0];
                return new ListTypeData(TypeDescriptor.GetProperties(firstItem), firstItem.GetType());
            }

            // For DataRow sequences, the columns come from the first row's table. An empty
            // sequence falls through, because it has no row from which to reach a table.
            var listAsDataRows = list as IEnumerable<DataRow>;
            if(listAsDataRows != null) {
                var row = listAsDataRows.FirstOrDefault();
                if(row != null) {
                    return new ListTypeData(row.Table.GetPropertyDescriptorCollection(), typeof(DataRow));
                }
            }
            DataTable listAsDataTable = list as DataTable;
            if(listAsDataTable != null) {
                return new ListTypeData(listAsDataTable.GetPropertyDescriptorCollection(), typeof(DataRow));
            }

            // Unwraps list sources and collection views to the underlying data. IQueryable is kept
            // as is.
            object source = GetList(list);
            ITypedList typedList = source as ITypedList;
            if(typedList != null) {
                // ITypedList supplies the descriptors, but the item type still comes from walking
                // the enumerable path.
                Type itemType = null;
                IEnumerable enumerable = source as IEnumerable;
                if(enumerable != null) {
                    itemType = GetListItemPropertiesByEnumerable(enumerable).ItemType;
                }
                return new ListTypeData(typedList.GetItemProperties(null), itemType);
            }
            IEnumerable sourceEnumerable = source as IEnumerable;
            if(sourceEnumerable != null) {
                return GetListItemPropertiesByEnumerable(sourceEnumerable);
            }
            // The source is not enumerable: its own properties are described, with no item type.
            return new ListTypeData(TypeDescriptor.GetProperties(source), null);
        }

        /// <summary>
        /// Scalar types that bind as a single value column. Enums and nullable versions of these
        /// types do not match, because the comparison is exact.
        /// </summary>
        internal static bool IsPrimitiveType(Type type) {
            if(type == typeof(string) ||
                type == typeof(bool) ||
                type == typeof(byte) ||
                type == typeof(char) ||
                type == typeof(DateTime) ||
                type == typeof(decimal) ||
                type == typeof(double) ||
                type == typeof(Guid) ||
                type == typeof(short) ||
                type == typeof(int) ||
                type == typeof(long) ||
                type == typeof(sbyte) ||
                type == typeof(float) ||
                type == typeof(TimeSpan) ||
                type == typeof(ushort) ||
                type == typeof(uint) ||
                type == typeof(ulong))
                return true;

            return false;
        }
        /// <summary>
        /// IQueryable is checked first, so a queryable that also implements IListSource is returned
        /// as the query instead of going through GetList.
        /// </summary>
        static object GetList(object list) {
            IQueryable queryable = list as IQueryable;
            if(queryable != null) {
                return queryable;
            }
            IListSource source = list as IListSource;
            if(source != null) {
                return source.GetList();
            }
            ICollectionView view = list as ICollectionView;
            if(view != null) {
                return view.SourceCollection;
            }
            return list;
        }

        /// <summary>
        /// Tries, in order, an array's element type, a typed Item indexer, and then the first
        /// non-null item of an enumerable instance; if none applies, the type itself is returned. A
        /// Type argument never passes the IEnumerable check, so a non-array, non-indexed type
        /// returns itself.
        /// </summary>
        static Type GetListItemType(object list) {
            if(list == null) {
                return null;
            }
            Type type;
            Type listAsType = list as Type;
            if(listAsType != null) {
                type = listAsType;
            } else {
                type = list.GetType();
            }
            if(typeof(Array).IsAssignableFrom(type)) {
                return type.GetElementType();
            }
            PropertyInfo typedIndexer = GetTypedIndexer(type);
            if(typedIndexer != null) {
                return typedIndexer.PropertyType;
            }
            IEnumerable enumerableCollection = list as IEnumerable;
            if(enumerableCollection != null) {
                return GetListItemTypeByEnumerable(enumerableCollection);
            }
            return type;
        }
        #region GetListItemPropertiesXXX
        static ListTypeData GetListItemPropertiesByEnumerable(IEnumerable enumerable) {
            Type typeOfEnumerable = enumerable.GetType();
            // For arrays the element type is known without enumerating, so it is used directly
            // unless instances must describe themselves.
            if(typeof(Array).IsAssignableFrom(typeOfEnumerable)) {
                Type itemType = typeOfEnumerable.GetElementType();

                ListTypeData prop = TryGetPropertiesFromPrimitiveType(itemType);
                if(prop != null) return prop;

                // If item type is a CustomTypeDescriptor, we cannot do reflection, so we just take the first item as a sample
                // to get properties.
                if(typeof(ICustomTypeDescriptor).IsAssignableFrom(itemType)) {
                    return GetPropertiesFromFirstItem(enumerable);
                }
                // Reflection over the element type, keeping only browsable properties.
                PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(itemType, BrowsableAttributeList);
                if(descriptors != null) {
                    return new ListTypeData(descriptors, itemType);
                }
            }

            // check if we can get type descriptors from a view
            var vew = enumerable as ITypedList;
            // The item type comes from the first non-null item, so it is null for an empty or
            // all-null view even when descriptors are returned.
            if(vew != null) {
                var item = GetFirstItemByEnumerable(enumerable);
                Type itemType = null;
                if(item != null) {
                    itemType = item.GetType();
                }
                var descriptors = vew.GetItemProperties(null);
                if(descriptors != null) {
                    return new ListTypeData(descriptors, itemType);
                }
            }

            // The IEnumerable<T> argument is tried before the indexer. XML item types are rejected
            // by both, so they reach the first-item path, which builds per-node descriptors.
            Type typeOfIEnumerable = GetItemTypeFromGenericEnumerable(typeOfEnumerable);

            // if there is no generic enumerable, check if there is an indexer we can use to 
            // get the type of the item
            //
            if(typeOfIEnumerable == null) {
                typeOfIEnumerable = GetItemTypeFromIndexer(typeOfEnumerable);
            }

            if(typeOfIEnumerable != null) {
                ListTypeData prop = TryGetPropertiesFromPrimitiveType(typeOfIEnumerable);
                if(prop != null) {
                    return prop;
                }

                PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(typeOfIEnumerable, BrowsableAttributeList);
                if(descriptors != null) {
                    return new ListTypeData(descriptors, typeOfIEnumerable);
                }
            }

            // seems we couldn't figure out a valid type from an indexer or a generic enumerable, so take 
            // the first item and return the properties of the first item if it is valid
            //
            return GetPropertiesFromFirstItem(enumerable);
        }

        /// <summary>
        /// The last resort, which samples the first non-null item when the static type says too
        /// little.
        /// </summary>
        static ListTypeData GetPropertiesFromFirstItem(IEnumerable enumerable) {
            object firstItem = GetFirstItemByEnumerable(enumerable);
            if(firstItem != null) {
                ListTypeData prop = TryGetPropertiesFromPrimitiveType(firstItem.GetType());
                if(prop != null) return prop;
            }
            // A string reaches this test only when it is empty, because a non-empty string's first
            // item is a char and has already returned a char descriptor above. An empty string
            // then falls to its own properties.
            if(!(enumerable is string)) {
                // Without a non-null sample, nothing can be described: empty descriptors with
                // object as the item type.
                if(firstItem == null) {
                    return new ListTypeData(new PropertyDescriptorCollection(null), typeof(object));
                }
                XmlNode asXml = firstItem as XmlNode;
                if(asXml != null) {
                    PropertyDescriptorCollection descriptors = GetXmlNodeProperties(asXml);
                    return new ListTypeData(descriptors, typeof(XmlNode));
                }
                // XElement items carry only the item type, with no descriptors.
                if(firstItem is XElement) {
                    return new ListTypeData(null, typeof(XElement));
                }

                PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(firstItem, BrowsableAttributeList);
                // The item's properties are kept for any IList even when there are none, and for
                // other enumerables only when there is at least one. Otherwise the enumerable's
                // own properties are returned with no item type.
                if((enumerable is IList) || ((propertyDescriptors != null) && (propertyDescriptors.Count != 0)))
                    return new ListTypeData(propertyDescriptors, firstItem.GetType());
            }
            return new ListTypeData(TypeDescriptor.GetProperties(enumerable, BrowsableAttributeList), null);
        }

        /// <summary>
        /// Returns null for non-scalar types, so callers can continue with other strategies.
        /// </summary>
        static ListTypeData TryGetPropertiesFromPrimitiveType(Type type) {
            if(IsPrimitiveType(type)) {
                FakePropertyDescriptor propertyDescriptor = new FakePropertyDescriptor(type);
                return new ListTypeData(new PropertyDescriptorCollection(new[] { propertyDescriptor }), type);
            }
            return null;
        }
        #region Item Type by Enumerable
        /// <summary>
        /// Skips null entries and returns null when the sequence is empty or holds only nulls.
        /// </summary>
        static object GetFirstItemByEnumerable(IEnumerable enumerable) {
            foreach(object obj in enumerable) {
                if(obj != null) {
                    return obj;
                }
            }
            return null;
        }
        /// <summary>
        /// An indexer type is rejected if it implements ICustomTypeDescriptor, because such
        /// properties vary per instance, or if it is XML-related.
        /// </summary>
        static Type GetItemTypeFromIndexer(Type typeOfEnumerable) {
            PropertyInfo typedIndexer = GetTypedIndexer(typeOfEnumerable);
            bool itemTypeFromTypedIndexer = typedIndexer != null;
            if(itemTypeFromTypedIndexer) {
                itemTypeFromTypedIndexer = itemTypeFromTypedIndexer && !typeof(ICustomTypeDescriptor).IsAssignableFrom(typedIndexer.PropertyType);
                itemTypeFromTypedIndexer = itemTypeFromTypedIndexer && !IsTypeXmlRelated(typedIndexer.PropertyType);
            }


            if(!itemTypeFromTypedIndexer) {
                return null;
            }
            return typedIndexer.PropertyType;
        }
        static Type GetItemTypeFromGenericEnumerable(Type typeOfEnumerable) {
            // Finds the interface by the generic definition's full name. If the type implements
            // IEnumerable<T> for more than one T, GetInterface throws AmbiguousMatchException.
            Type genericIEnumerable = typeOfEnumerable.GetInterface(typeof(IEnumerable<>).FullName, true);
            if(genericIEnumerable != null) {
                Type itemType = genericIEnumerable.GetGenericArguments()[0];
                if(!IsTypeXmlRelated(itemType)) {
                    return itemType;
                }
            }
            return null;
        }
        /// <summary>
        /// True for XmlNode, XElement and any subclass of either.
        /// </summary>
        static bool IsTypeXmlRelated(Type type) {
            return type == typeof(XmlNode) || type.IsSubclassOf(typeof(XmlNode))
                || type == typeof(XElement) || type.IsSubclassOf(typeof(XElement));
        }
        /// <summary>
        /// Attributes come first, then child nodes in document order, text nodes included. For
        /// example, an element with attribute id and one child element name gives two descriptors:
        /// id, then name.
        /// </summary>
        public static PropertyDescriptorCollection GetXmlNodeProperties(XmlNode node) {
            int count = 0;
            if(node.ChildNodes != null) {
                count += node.ChildNodes.Count;
            }
            if(node.Attributes != null) {
                count += node.Attributes.Count;
            }
            // Sized from both counts up front, so each slot is filled exactly once by the two
            // loops.
            var descriptors = new PropertyDescriptor[count];
            int index = 0;
            if(node.Attributes != null) {
                foreach(XmlAttribute attribute in node.Attributes) {
                    descriptors[index] = new XmlNodePropertyDescriptor(attribute);
                    index++;
                }
            }
            if(node.ChildNodes != null) {
                foreach(XmlNode childNode in node.ChildNodes) {
                    descriptors[index] = new XmlNodePropertyDescriptor(childNode);
                    index++;
                }
            }
            return new PropertyDescriptorCollection(descriptors);
        }
        #endregion
        static PropertyDescriptorCollection GetListItemPropertiesByType(Type type) {
            return TypeDescriptor.GetProperties(GetListItemType(type), BrowsableAttributeList);
        }
        /// <summary>
        /// Returns object when there is no non-null item to sample.
        /// </summary>
        static Type GetListItemTypeByEnumerable(IEnumerable enumerableCollection) {
            object firstItem = GetFirstItemByEnumerable(enumerableCollection);
            if(firstItem == null) {
                return typeof(object);
            }
            return firstItem.GetType();
        }

        /// <summary>
        /// Only list-like types (IList, ITypedList or IListSource) are searched. The first public
        /// instance indexer named Item whose type is not object is returned, so
        /// List&lt;Customer&gt; yields its Customer indexer while ArrayList's object indexer is
        /// ignored.
        /// </summary>
        static PropertyInfo GetTypedIndexer(Type type) {
            if(!typeof(IList).IsAssignableFrom(type) && !typeof(ITypedList).IsAssignableFrom(type)
                && !typeof(IListSource).IsAssignableFrom(type)) {
                return null;
            }

            PropertyInfo[] props = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            for(int i = 0; i < props.Length; i++) {
                if(props[i].GetIndexParameters().Length != 0 && props[i].PropertyType != typeof(object)) {
                    PropertyInfo propertyInfo = props[i];
                    if(propertyInfo.Name == "Item") {
                        return propertyInfo;
                    }
                }
            }
            return null;
        }
        #endregion
    }
    /// <summary>
    /// Pairs the property descriptors with the item type. Either may be null; for example, XElement
    /// items have no descriptors and several paths have no item type.
    /// </summary>
    class ListTypeData {
        PropertyDescriptorCollection propertyDescriptors;
        Type itemType;

        public ListTypeData(PropertyDescriptorCollection propertyDescriptors, Type itemType) {
            this.propertyDescriptors = propertyDescriptors;
            this.itemType = itemType;
        }

        public PropertyDescriptorCollection PropertyDescriptors { get { return propertyDescriptors; } set { propertyDescriptors = value; } }
        public Type ItemType { get { return itemType; } set { itemType = value; } }
    }
}
