using System;
using System.Collections;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// The HierarchyDescriptor class represents a hierarchy level.
    /// </summary>
    public class HierarchyDescriptor: DescriptorBase
    {
        /// <summary>
        /// The delegate function generated from the selector.
        /// </summary>
        private Func<object, IEnumerable> compiledHierarchySelector;

        /// <summary>
        /// Initializes a new instance of the HierarchyDescriptor class
        /// based on a hierarchy selection expression.
        /// </summary>
        /// <param name="hierarchySelector">The expression that specifies the hierarchical data to return.</param>
        public HierarchyDescriptor(Expression<Func<object, IEnumerable>> hierarchySelector)
        {
            this.HierachySelector = hierarchySelector;
        }

        internal static HierarchyDescriptor FromFunc(Func<object, IEnumerable> compiledHierarchySelector)
        {
            return new HierarchyDescriptor(null) { compiledHierarchySelector = compiledHierarchySelector};
        }

        internal Func<object, IEnumerable> CompiledHierarchySelector
        {
            get
            {
                if (this.compiledHierarchySelector == null && this.HierachySelector != null)
                {
                    this.compiledHierarchySelector = this.HierachySelector.Compile();
                }

                return this.compiledHierarchySelector;
            }
        }

        /// <summary>
        /// Gets the hierarchy selector.
        /// </summary>
        public Expression<Func<object, IEnumerable>> HierachySelector { get; internal set; }
    }
}
