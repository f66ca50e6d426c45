/*
 * Base of the descriptors. As a Freezable it takes the inheritance context of the element whose
 * property holds it, so bindings set on descriptor properties in XAML resolve against that
 * element's DataContext and names.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// A dependency object that receives the inheritance context of its owner.
    /// </summary>
    public class InheritanceContextPropagator : Freezable
    {
        /// <summary>
        /// Creates a new instance of the same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }
}
