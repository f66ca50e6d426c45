using System.Windows;
namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines an interface for focus navigation directly.
    /// This interface should be implemented by the class implementing ISelector interface.
    /// </summary>
    /// <typeparam name="T">The type of the container.</typeparam>
    internal interface IFocusNavigation<T>
    {
        /// <summary>
        /// Move focus to element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// True if succeded.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">container;container is null.</exception>
        bool MoveFocusToElement(object element);

        /// <summary>
        /// Gets a container which has the focus.
        /// </summary>
        /// <returns>The container or null if no found.</returns>
        /// <exception cref="System.ArgumentNullException">parentControl;parentControl is null.</exception>
        T GetCurrentFocusedContainer(UIElement parentControl);
    }
}
