/*
 * Exposes a chain of properties, reached through a property path, as one PropertyDescriptor. At
 * construction the path is split into tokens, and each token is resolved against the type the
 * previous token produced. This gives an ordered list of child descriptors. Reading walks the
 * whole chain from the root component. Writing walks every step but the last to reach the owning
 * object and then sets the last property on it. The component type comes from the first child
 * descriptor, while the property type, the read-only flag and the attributes come from the last
 * one.
 */
namespace TORBELOR.Windows.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;

    using TORBELOR.Windows.Data.Expressions;
    using System.Linq;

    internal class PropertyPathDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Holds one descriptor per path token, in path order. The first reads from the root object
        /// and the last reads the final property.
        /// </summary>
        readonly ReadOnlyCollection<PropertyDescriptor> childDescriptors;

        public ReadOnlyCollection<PropertyDescriptor> ChildDescriptors
        {
            get { return this.childDescriptors; }
        }

        /// <summary>
        /// CreateChildDescriptors is an iterator, so its argument checks and any missing-property
        /// exception run only here, when ToList enumerates it during construction.
        /// </summary>
        public PropertyPathDescriptor(string propertyPath, Type componentType) :
            this(propertyPath, (from s in CreateChildDescriptors(propertyPath, componentType) select s).ToList())
        {
        }

        /// <summary>
        /// Copies the attributes of the final property, so the whole path reports them. An empty
        /// descriptor list makes Last() throw.
        /// </summary>
        private PropertyPathDescriptor(string propetyPath, IList<PropertyDescriptor> childDescriptors) :
            base(propetyPath, childDescriptors.Last().Attributes.Cast<Attribute>().ToArray())
        {
            this.childDescriptors = childDescriptors.ToReadOnlyCollection();
        }

        static IEnumerable<PropertyDescriptor> CreateChildDescriptors(string propertyPath, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (string.IsNullOrEmpty(propertyPath))
            {
                throw new ArgumentOutOfRangeException("propertyPath");
            }

            // The type being searched moves along the path. For a property token Customer and then
            // a property token Name, Customer is looked up on the given type and Name on
            // Customer's property type.
            var currentType = type;
            foreach (var token in MemberAccessTokenizer.GetTokens(propertyPath))
            {
                var descriptor = GetPropertyDescriptorFromToken(token, currentType);

                currentType = descriptor.PropertyType;
                yield return descriptor;
            }
        }

        private static PropertyDescriptor GetPropertyDescriptorFromToken(IMemberAccessToken token, Type componentType)
        {
            var propertyToken = token as PropertyToken;
            if (propertyToken != null)
            {
                return GetPropertyDescriptor(propertyToken, componentType);
            }
            else
            {
                return GetIndexerPropertyDescriptor((IndexerToken)token, componentType);
            }
        }

        private static PropertyDescriptor GetPropertyDescriptor(PropertyToken token, Type componentType)
        {
            PropertyDescriptor descriptor = null;
            // Stops at the first type yielded by SelfAndBaseTypes that has a property with this
            // name.
            foreach (var type in componentType.SelfAndBaseTypes())
            {
                descriptor = TypeDescriptor.GetProperties(type)[token.PropertyName];
                if (descriptor != null)
                {
                    break;
                }
            }

            // Throws ArgumentException, naming the property and the requested type, when no type
            // in the search has the property.
            if (descriptor == null)
            {
                var message = string.Format(CultureInfo.CurrentCulture, "Property with name {0} cannot be found on type {1}", token.PropertyName, componentType.GetTypeName());
                throw new ArgumentException(message);
            }

            return descriptor;
        }

        private static IndexerPropertyDescriptor GetIndexerPropertyDescriptor(IndexerToken token, Type componentType)
        {
            // Indexer tokens are not looked up. Their arguments are passed to a new
            // IndexerPropertyDescriptor for the current type.
            object[] arguments = token.Arguments.ToArray();
            return new IndexerPropertyDescriptor(componentType, arguments);
        }

        public override bool CanResetValue(object component)
        {
            throw new NotImplementedException();
        }

        public override object GetValue(object component)
        {
            // Feeds each step's result into the next step. If any step throws, the whole path
            // reads as null instead of passing the exception on.
            var result = component;
            foreach (var descriptor in this.childDescriptors)
            {
                try
                {
                    result = descriptor.GetValue(result);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return result;
        }

        public override void ResetValue(object component)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes nothing when the final property is read-only. Unlike GetValue, exceptions from
        /// the intermediate reads are not caught here.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (!this.IsReadOnly)
            {
                for (int i = 0; i < this.childDescriptors.Count - 1; i++)
                {
                    component = this.childDescriptors[i].GetValue(component);
                }

                this.childDescriptors.Last().SetValue(component, value);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return this.childDescriptors.First().ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return this.childDescriptors.Last().IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return this.childDescriptors.Last().PropertyType; }
        }

        /// <summary>
        /// Returns the object that owns the final property. For a path of three descriptors, this
        /// is the value after the first two steps. A single-step path returns null.
        /// </summary>
        internal object GetPropertyOwnerValue(object parentObject)
        {
            object result = null;
            if (this.ChildDescriptors != null && this.ChildDescriptors.Count > 1)
            {
                for (int i = 0; i < this.ChildDescriptors.Count - 1; i++)
                {
                    result = this.ChildDescriptors[i].GetValue(parentObject);
                    parentObject = result;
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns the final property's name, and falls back to the descriptor's own Name only when
        /// there are no child descriptors.
        /// </summary>
        internal string GetPropertyName()
        {
            if (this.ChildDescriptors != null && this.ChildDescriptors.Count > 0)
            {
                return this.ChildDescriptors[this.ChildDescriptors.Count - 1].Name;
            }

            return this.Name;
        }
    }
}
