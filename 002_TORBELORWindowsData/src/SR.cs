/*
 * Gives access to this assembly's resources. It holds key constants, each equal to its own name,
 * and static members that pass DefaultNamespace to SRLoader<SR> for the resource manager, objects,
 * plain strings and formatted strings.
 */
namespace TORBELOR.Windows.Data
{
using TORBELOR.Windows.Controls;
    using System;
    using System.Resources;

    internal class SR
    {
        /// <summary>
        /// Each constant's value is the key used for lookup, so renaming a value changes which
        /// resource entry is read.
        /// </summary>
        internal const string ObservableCollectionReentrancyNotAllowed = "ObservableCollectionReentrancyNotAllowed";
        internal const string AppearanceCategory = "AppearanceCategory";
        internal const string BehaviorCategory = "BehaviorCategory";
        internal const string BrushesCategory = "BrushesCategory";
        internal const string CommonCategory = "CommonCategory";
        internal const string ContentCategory = "ContentCategory";
        internal const string LayoutCategory = "LayoutCategory";
        internal const string MiscCategory = "MiscCategory";
        internal const string RangeCategory = "RangeCategory";
        internal const string ScaleCategory = "ScaleCategory";
        internal const string TextCategory = "TextCategory";
        internal const string TransformCategory = "TransformCategory";
        internal const string RepeatedGroupDescriptionNotAllowed = "RepeatedGroupDescriptionNotAllowed";

        /// <summary>
        /// Passed to every SRLoader&lt;SR&gt; call, so all lookups in this class go to one resource
        /// namespace.
        /// </summary>
        private const string DefaultNamespace = "TORBELOR.Windows.Data";
        public static ResourceManager Resources
        {
            get
            {
                return SRLoader<SR>.GetResources(DefaultNamespace);
            }
        }

        static public object GetObject(string name)
        {
            return SRLoader<SR>.GetObject(DefaultNamespace, name);
        }

        static public string GetString(string name)
        {
            return SRLoader<SR>.GetString(DefaultNamespace, name);
        }

        /// <summary>
        /// Passes args to SRLoader&lt;SR&gt; along with the key, for resources that take format
        /// arguments.
        /// </summary>
        static public string GetString(string name, params Object[] args)
        {
            return SRLoader<SR>.GetString(DefaultNamespace, name, args);
        }
    }
}
