/*
 * Pairs a toolbar item's full type name with the container Style to apply to it. ContainerStyle is
 * the XAML content property, so a Style written inside the element sets it.
 */
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    [ContentProperty("ContainerStyle")]
    public class ToolBarContainerStyle
    {
        /// <summary>
        /// Gets the full name of the type of ToolBarButton
        /// </summary>
        public string TypeName
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the container Style to be applied
        /// </summary>
        public Style ContainerStyle
        {
            get;
            set;
        }
    }

}
