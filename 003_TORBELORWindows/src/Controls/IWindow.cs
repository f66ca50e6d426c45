using System.Windows.Media;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Interface that defines the commonly used properties and methods of Window and RadWindow.
    /// </summary>
    public interface IWindow
    {
        /// <summary>
        /// Gets or sets the window's own title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the window's icon.
        /// </summary>
        ImageSource Icon { get; set; }

        /// <summary>
        /// Brings the window into focus. 
        /// </summary>
        void Activate();

        /// <summary>
        /// Shows the window.
        /// </summary>
        void Show();

        /// <summary>
        /// Closes the window. 
        /// </summary>
        void Close();
    }
}
