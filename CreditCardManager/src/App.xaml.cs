/*
 * Starts the Xamarin.Forms app by loading its XAML, having the credit card service create or
 * update the database, then letting the navigation service set the main page. Services are
 * resolved through ServiceLocator.Current, so the locator must be set before an App is built.
 */
using Unity;
using CommonServiceLocator;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CreditCardManager.Interfaces;
using CreditCardManager.Infrastructure;

namespace CreditCardManager
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
	{
		public App()
		{
            InitializeComponent();

            // The empty using block disposes whatever CrateOrUpdateDatabase returns immediately,
            // before the main page is set.
            using (ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve<ICreditCardService>().CrateOrUpdateDatabase())
            {
            }

			ServiceLocator.Current.GetInstance<INavigationService>().SetMainPage();
		}

        public static void InitContainer()
        {
            ContainerInitializer.Init();
        }

		protected override void OnStart()
		{
            // Handle when your app starts
		}

		protected override void OnSleep()
		{
            // Handle when your app sleeps
		}

		protected override void OnResume()
		{
            // Handle when your app resumes
		}
	}
}
