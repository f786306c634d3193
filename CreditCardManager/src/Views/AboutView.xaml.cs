/*
 * Loads the XAML page, then binds it to a new AboutViewModel.
 */
using CreditCardManager.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : ContentPage
    {
        public AboutView()
        {
            InitializeComponent();
            BindingContext = new AboutViewModel();
        }
    }
}
