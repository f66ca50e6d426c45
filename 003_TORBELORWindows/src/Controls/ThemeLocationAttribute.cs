/*
 * Attaches a ThemeLocation value to a theme class, one per class; with Inherited set to false, a
 * subclass does not pick up its base class's attribute.
 */
namespace TORBELOR.Windows.Controls
{
    using System;

    /// <summary>Marks a theme with the location where it exists.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ThemeLocationAttribute : Attribute
    {
        private ThemeLocation location;

        /// <summary>Initializes a new instance of
        /// <see cref="ThemeLocationAttribute"/>.</summary>
        /// <param name="location">One of the enumeration values that specifies the location of the
        /// resource that the URI references.</param>
        public ThemeLocationAttribute(ThemeLocation location)
        {
            // Stored once at construction; the attribute exposes no way to change it afterwards.
            this.location = location;
        }

        /// <summary>Gets one of the enumeration values that specifies the location
        /// of the resource that the URI references.</summary>
        /// <value>One of the enumeration values that specifies the location
        /// of the resource that the URI references.</value>
        public ThemeLocation Location
        {
            get { return this.location; }
        }
    }
}
