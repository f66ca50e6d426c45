/*
 * Opens a RadWindow with a carousel and a list box over one collection view, filtered by a
 * FilterDescriptor to the products that cost more than 2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TORBELOR;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Data;

namespace TORBELOR.Example
{
    public class Product
    {
        public string Name { get; set; }

        public decimal Price { get; set; }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var products = new[]
            {
                new Product { Name = "Tea", Price = 3m },
                new Product { Name = "Bread", Price = 2m },
                new Product { Name = "Cheese", Price = 7m },
                new Product { Name = "Apples", Price = 4m },
                new Product { Name = "Milk", Price = 1m },
            };
            var view = new QueryableCollectionView(products);
            view.FilterDescriptors.Add(new FilterDescriptor("Price", FilterOperator.IsGreaterThan, 2m));

            var list = new RadListBox { ItemsSource = view, DisplayMemberPath = "Name", Width = 150 };
            DockPanel.SetDock(list, Dock.Right);
            var content = new DockPanel();
            content.Children.Add(list);
            content.Children.Add(new RadCarousel { ItemsSource = view });

            var app = new Application();
            var window = new RadWindow
            {
                Header = "Products over 2",
                Content = content,
                Width = 800,
                Height = 450,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            window.Closed += (sender, e) => app.Shutdown();
            app.Startup += (sender, e) => window.Show();
            app.Run();
        }
    }
}
