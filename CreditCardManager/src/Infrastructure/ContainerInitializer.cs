/*
 * Builds a Unity container, makes it the CommonServiceLocator provider and maps four service
 * interfaces to implementations, so later ServiceLocator.Current lookups, such as
 * PinAuthViewModel's for ISettings, resolve these types. Init must run before any such lookup.
 */
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.Services;
using Unity;
using Unity.ServiceLocation;

namespace CreditCardManager.Infrastructure
{
    public static class ContainerInitializer
    {
        /// <summary>
        /// Whether the database file existed before it was migrated at start-up.
        /// </summary>
        public static bool IsDbInit { get; set; }

        public static void Init()
        {
            var container = new UnityContainer();
            var locator = new UnityServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() => locator);

            // With no lifetime manager, Unity builds a new instance on each resolve.
            container.RegisterType<ICreditCardService, CreditCardService>();
            container.RegisterType<INavigationService, NavigationService>();
            container.RegisterType<IDialogManagerService, DialogManagerService>();
            container.RegisterType<ISettings, AppSettings>();
        }
    }
}
