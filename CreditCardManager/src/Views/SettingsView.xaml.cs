/*
 * Settings page code-behind: the constructor loads the compiled XAML, then binds the page to a
 * view model obtained from the service locator.
 */
using CommonServiceLocator;
using CreditCardManager.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public SettingsView()
        {
            InitializeComponent();
            // The locator's registration decides which view model instance this page gets.
            BindingContext = ServiceLocator.Current.GetInstance<SettingsViewModel>();
        }
    }
}
