using System.Collections;
using System.Collections.Generic;

namespace TORBELOR.Windows.Documents.Utils
{
    /// <summary>
    /// An ordered collection whose elements are keyed by their names: Add puts an element on top,
    /// AddLast at the bottom, and enumeration runs from the top down. Adding an element replaces
    /// the one of the same name.
    /// </summary>
    public class StackCollection<T> : IEnumerable<T> where T : IStackCollectionElement
    {
        private readonly List<T> elements = new List<T>();

        /// <summary>
        /// Puts the element on top of the stack.
        /// </summary>
        public void Add(T element)
        {
            this.RemoveNamed(element.Name);
            this.elements.Insert(0, element);
        }

        /// <summary>
        /// Puts the element at the bottom of the stack.
        /// </summary>
        public void AddLast(T element)
        {
            this.RemoveNamed(element.Name);
            this.elements.Add(element);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void RemoveNamed(string name)
        {
            this.elements.RemoveAll(e => e.Name == name);
        }
    }
}
