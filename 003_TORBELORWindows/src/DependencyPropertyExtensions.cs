/*
 * The class gathers the five WPF registration calls, and each returns exactly what the
 * DependencyProperty method returns. The same rules therefore hold as for DependencyProperty:
 * registering a name twice for one owner type throws. The read-only variants return a key instead
 * of the identifier.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows
{
    /// <summary>
    /// Registers dependency properties; each method passes straight through to <see cref="DependencyProperty"/>.
    /// </summary>
    public static class DependencyPropertyExtensions
    {
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, typeMetadata);
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return DependencyProperty.RegisterAttached(name, propertyType, ownerType, defaultMetadata);
        }

        /// <summary>
        /// validateValueCallback is checked against the default value and against every value the
        /// property later receives. If it returns false, the registration or the set throws.
        /// </summary>
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata, ValidateValueCallback validateValueCallback)
        {
            return DependencyProperty.RegisterAttached(name, propertyType, ownerType, defaultMetadata, validateValueCallback);
        }

        /// <summary>
        /// Setting the value needs this key. The public identifier that readers use is the key's
        /// DependencyProperty member.
        /// </summary>
        public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, typeMetadata);
        }

        public static DependencyPropertyKey RegisterAttachedReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return DependencyProperty.RegisterAttachedReadOnly(name, propertyType, ownerType, defaultMetadata);
        }
    }
}
