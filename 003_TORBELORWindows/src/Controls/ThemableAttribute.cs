namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Marks a control class as one whose visual appearance should be changed in response to
    /// theme switches.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ThemableAttribute : Attribute
    {
        /// <summary>Initilizes a new instance of <see cref="ThemableAttribute"/>.</summary>
        public ThemableAttribute()
        {
        }
    }
}
