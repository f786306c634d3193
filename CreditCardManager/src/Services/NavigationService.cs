/*
 * Builds and switches the app's master-detail pages and gates startup behind fingerprint or PIN
 * login. After each page change the detail page's INavigation is registered in the Unity
 * container, so later code resolving INavigation, including the modal pushes in SetMainPage, acts
 * on the current detail stack.
 */
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.ViewModels;
using CreditCardManager.Views;
using FormsPlugin.Iconize;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;

namespace CreditCardManager.Services
{
    public class NavigationService : INavigationService
    {
        public async Task SetDetailPage(Page page)
        {
            // Assumes MainPage is a MainView; the cast gives null otherwise.
            var mainPage = Xamarin.Forms.Application.Current.MainPage as MainView;
            mainPage.Detail = new IconNavigationPage(page);
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterInstance(page.Navigation);
            if (Xamarin.Forms.Device.RuntimePlatform == Device.Android)
            {
                // Wait for the master flyout to close
                await Task.Delay(100);
            }

            mainPage.IsPresented = false;
        }

        /// <summary>
        /// Being async void, it returns to its caller at its first await and cannot be awaited.
        /// </summary>
        public async void SetMainPage()
        {
            var page = new HomeView { BindingContext = ServiceLocator.Current.GetInstance<HomeViewModel>() };
            var mainPage = new MainView
            {
                MasterBehavior = MasterBehavior.Popover,
                Detail = new IconNavigationPage(page)
            };

            Xamarin.Forms.Application.Current.MainPage = mainPage;

            // Registered before the login checks because the modal pages below are pushed through
            // the resolved INavigation.
            ServiceLocator.Current.GetInstance<IUnityContainer>().RegisterInstance(page.Navigation);

            if (ServiceLocator.Current.GetInstance<ISettings>().FingerprintEnroll)
            {
                // LoginView covers the home page while the fingerprint prompt runs.
                await ServiceLocator.Current.GetInstance<INavigation>().PushModalAsync(new LoginView());

                while (true)
                {
                    var result = await CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration("Login with your fingerprint.")
                    {
                        AllowAlternativeAuthentication = true,
                        FallbackTitle = "Use PIN",
                    }, default);

                    if (!result.Authenticated)
                    {
                        // Only a failed touch prompts again; the fallback and every other answer go to the PIN page.
                        if (result.Status != FingerprintAuthenticationResultStatus.Failed)
                        {
                            var pinPage = new PINPage();
                            await ServiceLocator.Current.GetInstance<INavigation>().PushModalAsync(pinPage);
                            // The PIN page is pushed on top of LoginView, which stays below it.
                            return;
                        }

                        continue;
                    }

                    break;
                }

                // Reached only after a successful authentication; it removes LoginView.
                await ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync();
            }
            else if (ServiceLocator.Current.GetInstance<ISettings>().UsePin)
            {
                // Without fingerprint enrollment the PIN page alone guards the home page; with
                // neither setting, home shows directly.
                var pinPage = new PINPage();
                await ServiceLocator.Current.GetInstance<INavigation>().PushModalAsync(pinPage);
            }
        }
    }
}
