/*
 * Describes one indexer access, such as "[2]" or "[Price]", as a property of a component type. The
 * indexer arguments arrive as strings from a member path and are converted to the types of the
 * first indexer (or array rank) that takes that many arguments and accepts them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    internal class IndexerPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly PropertyInfo indexer;
        private readonly object[] arguments;

        public IndexerPropertyDescriptor(Type componentType, object[] arguments)
            : base("Item[" + string.Join(",", arguments) + "]", null)
        {
            this.componentType = componentType;
            this.indexer = FindIndexer(componentType, arguments, out this.arguments);
        }

        public override Type ComponentType
        {
            get { return this.componentType; }
        }

        public override bool IsReadOnly
        {
            get { return this.indexer == null ? false : !this.indexer.CanWrite; }
        }

        public override Type PropertyType
        {
            get { return this.indexer == null ? this.componentType.GetElementType() : this.indexer.PropertyType; }
        }

        public override object GetValue(object component)
        {
            if (this.indexer == null)
            {
                return ((Array)component).GetValue(this.arguments.Cast<int>().ToArray());
            }

            return this.indexer.GetValue(component, this.arguments);
        }

        public override void SetValue(object component, object value)
        {
            if (this.indexer == null)
            {
                ((Array)component).SetValue(value, this.arguments.Cast<int>().ToArray());
            }
            else
            {
                this.indexer.SetValue(component, value, this.arguments);
            }

            this.OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Reads an indexer of an object whose type is known only at run time.
        /// </summary>
        internal static object GetIndexerValue(object instance, object[] arguments)
        {
            return new IndexerPropertyDescriptor(instance.GetType(), arguments).GetValue(instance);
        }

        /// <summary>
        /// Finds the indexer that takes the arguments and converts them to its parameter types. For
        /// an array the result is null and the arguments become its int indices.
        /// </summary>
        internal static PropertyInfo FindIndexer(Type type, object[] arguments, out object[] convertedArguments)
        {
            if (type.IsArray)
            {
                convertedArguments = arguments.Select(a => ConvertArgument(a, typeof(int))).ToArray();
                return null;
            }

            foreach (var candidateType in type.SelfAndBaseTypes())
            {
                // String-keyed indexers come last, so "[0]" reads by position where both exist.
                var properties = candidateType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .OrderBy(p => p.GetIndexParameters().All(i => i.ParameterType == typeof(string)));
                foreach (var property in properties)
                {
                    var parameters = property.GetIndexParameters();
                    if (parameters.Length != arguments.Length)
                    {
                        continue;
                    }

                    try
                    {
                        convertedArguments = arguments.Select((a, i) => ConvertArgument(a, parameters[i].ParameterType)).ToArray();
                        return property;
                    }
                    catch (Exception)
                    {
                        // The arguments do not convert to this indexer's parameters; try the next one.
                    }
                }
            }

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "No indexer taking {0} argument(s) that accepts [{1}] was found on type {2}",
                arguments.Length, string.Join(",", arguments), type.GetTypeName()));
        }

        private static object ConvertArgument(object argument, Type parameterType)
        {
            if (argument == null || parameterType.IsInstanceOfType(argument))
            {
                return argument;
            }

            var text = argument as string;
            if (text != null)
            {
                var converter = TypeDescriptor.GetConverter(parameterType);
                if (converter.CanConvertFrom(typeof(string)))
                {
                    return converter.ConvertFromInvariantString(text.Trim());
                }
            }

            return Convert.ChangeType(argument, parameterType, CultureInfo.InvariantCulture);
        }
    }
}
