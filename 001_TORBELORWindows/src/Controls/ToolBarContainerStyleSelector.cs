/*
 * Picks a container style for a toolbar item by matching a short type name against a list of
 * name-to-style entries, which are written as XAML content. SelectStyle first tries the item's
 * type and then the container's type, and GetStyle scans the list in order for each try.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    [ContentProperty("ContainerStyles")]
    public class ToolBarContainerStyleSelector : StyleSelector
    {
        public IList ContainerStyles
        {
            get;
            private set;
        }

        public ToolBarContainerStyleSelector()
        {
            this.ContainerStyles = new List<ToolBarContainerStyle>();
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Matching uses the short Name, so types with the same name in different namespaces
            // share a style; a null item throws here.
            Style result = this.GetStyle(item.GetType().Name);

            // When the item is its own container, the second lookup would only repeat the first,
            // so it is skipped.
            if (result == null && item != container)
            {
                result = this.GetStyle(container.GetType().Name);
            }

            return result;
        }

        internal Style GetStyle(string typeName)
        {
            // The first matching entry wins, entries that are not ToolBarContainerStyle are
            // ignored, and no match returns null.
            foreach (object obj in this.ContainerStyles)
            {
                ToolBarContainerStyle toolBarContainerStyle = obj as ToolBarContainerStyle;
                if (toolBarContainerStyle != null && toolBarContainerStyle.TypeName == typeName)
                {
                    return toolBarContainerStyle.ContainerStyle;
                }
            }
            return null;
        }
    }
}
