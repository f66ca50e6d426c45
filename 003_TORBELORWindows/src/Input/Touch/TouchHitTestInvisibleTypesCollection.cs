using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Defines a collection of the types that should not
    /// fire Tap, Swipe and Scroll events when interacted with touch input.
    /// </summary>
    public class TouchHitTestInvisibleTypesCollection : IEnumerable<string>
    {
        private readonly HashSet<string> types;

        internal TouchHitTestInvisibleTypesCollection()
        {
            this.types = new HashSet<string>();
            RegisterDefaultTouchHitTestInvisibleTypes();
        }

        /// <summary>
        /// Registers a <see cref="Type"/> to this collection.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> to add.</param>
        public void RegisterType(Type type)
        {
            this.types.Add(type.FullName);
        }

        /// <summary>
        /// Registers a <see cref="Type"/> to this collection with the specified full name.
        /// </summary>
        /// <param name="fullName">The full name of the <see cref="Type"/> to add.</param>
        public void RegisterType(string fullName)
        {
            this.types.Add(fullName);
        }

        /// <summary>
        /// Unregisters a <see cref="Type"/> from this collection.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> to remove.</param>
        public void UnregisterType(Type type)
        {
            UnregisterType(type.FullName);
        }

        /// <summary>
        /// Unregisters the <see cref="Type"/> with the specified fullName from this collection.
        /// </summary>
        /// <param name="fullName">The full name of the <see cref="Type"/> to remove.</param>
        public void UnregisterType(string fullName)
        {
            this.types.Remove(fullName);
        }

        /// <summary>
        /// Implementation of <see cref="IEnumerable"/>
        /// </summary>
        /// <returns>An enumerator over the registered type names.</returns>
        public IEnumerator<string> GetEnumerator()
        {
            return this.types.GetEnumerator();
        }

        internal bool Contains(Type type)
        {
            return this.types.Contains(type.FullName);
        }

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.types.GetEnumerator();
        }

        #endregion

        private void RegisterDefaultTouchHitTestInvisibleTypes()
        {
            this.RegisterType(typeof(Button));
            this.RegisterType(typeof(CheckBox));
            this.RegisterType(typeof(ComboBox));
            this.RegisterType(typeof(TextBox));
            this.RegisterType(typeof(ListBox));
            this.RegisterType(typeof(RadioButton));
            this.RegisterType(typeof(ScrollBar));
            this.RegisterType("System.Windows.Controls.RichTextBox");
            this.RegisterType(typeof(DatePicker));
            this.RegisterType(typeof(ListView));
            this.RegisterType(typeof(Expander));
            this.RegisterType(typeof(TabControl));
        }
    }
}
