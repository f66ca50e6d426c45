/*
 * Checks the static persistence service locator. It hands out a default property provider for a
 * type, lets a registered provider replace it for that one type, and returns to the default once
 * the registration is removed. The registry is static, so the test removes its own registration
 * before finishing.
 */
using System.Linq;
using System.Reflection;
using TORBELOR.Windows.Persistence.Services;
using Xunit;

namespace TORBELOR.Tests.Services
{
    public class PersistenceTests
    {
        private class Owner
        {
            public string Title { get; set; }
        }

        /// <summary>
        /// Returns no properties, so its output differs from the default provider's, which lists
        /// Title.
        /// </summary>
        private class OwnPropertyProvider : IPropertyProvider
        {
            public PropertyInfo[] GetProperties()
            {
                return new PropertyInfo[0];
            }
        }

        [Fact]
        public void CustomProviderIsRegisteredResolvedAndUnregistered()
        {
            // The default provider lists Owner's single public property.
            IPropertyProvider byDefault = ServiceProvider.ResolvePersistenceProvider<IPropertyProvider>(typeof(Owner));
            Assert.Equal(new[] { "Title" }, byDefault.GetProperties().Select(p => p.Name));

            var own = new OwnPropertyProvider();
            ServiceProvider.RegisterPersistenceProvider<IPropertyProvider>(typeof(Owner), own);
            Assert.Same(own, ServiceProvider.ResolvePersistenceProvider<IPropertyProvider>(typeof(Owner)));

            // Unregistering reports true because a registration existed; afterwards the same
            // default instance comes back, not a new one.
            Assert.True(ServiceProvider.UnregisterPersistenceProvider<IPropertyProvider>(typeof(Owner)));
            Assert.Same(byDefault, ServiceProvider.ResolvePersistenceProvider<IPropertyProvider>(typeof(Owner)));
        }
    }
}
