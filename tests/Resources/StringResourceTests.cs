/*
 * ListBindingHelper reports the bindable item properties of a list or a list type, and SR formats
 * named resource messages with their arguments.
 */
using System.Collections.Generic;
using System.Linq;
using TORBELOR.Windows.Data;
using Xunit;

namespace TORBELOR.Tests.Resources
{
    public class StringResourceTests
    {
        [Fact]
        public void ListOfPrimitivesHasOneUnnamedProperty()
        {
            // Ints have no properties of their own, so a single unnamed descriptor stands for the
            // item, and its GetValue returns the item itself.
            var data = ListBindingHelper.GetListItemProperties(new List<int> { 1, 2 });
            var property = Assert.Single(data.PropertyDescriptors.Cast<System.ComponentModel.PropertyDescriptor>());
            Assert.Equal(string.Empty, property.Name);
            Assert.Equal(2, property.GetValue(2));
            // A list type gives its items' properties, not the list's own.
            var typed = ListBindingHelper.GetListItemProperties(typeof(List<System.Version>));
            Assert.Contains(typed.PropertyDescriptors.Cast<System.ComponentModel.PropertyDescriptor>(), p => p.Name == "Major");
        }

        [Fact]
        public void PopupMessagesAreFormattedWithTheirArguments()
        {
            Assert.Equal("Cannot make child the root of a popup: it already has the visual parent panel.",
                SR.GetString("CreateRootPopup_ChildHasVisualParent", "child", "panel"));
        }
    }
}
