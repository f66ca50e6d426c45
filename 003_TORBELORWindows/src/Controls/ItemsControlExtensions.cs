using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Finds the parts an ItemsControl generates: the panel that hosts its items and its item containers.
    /// </summary>
    public static class ItemsControlExtensions
    {
        public static Panel GetItemsPanel(this ItemsControl itemsControl)
        {
            return itemsControl.ChildrenOfType<Panel>().FirstOrDefault(panel => panel.IsItemsHost);
        }

        public static IEnumerable<T> GetContainers<T>(this ItemsControl itemsControl) where T : class
        {
            ItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
            return Enumerable.Range(0, itemsControl.Items.Count).Select(i => generator.ContainerFromIndex(i) as T).Where(container => container != null);
        }
    }
}
