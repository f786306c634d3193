/*
 * Code-behind for the menu page: builds its compiled XAML, then binds a new MenuViewModel as its
 * data context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CreditCardManager.ViewModels;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentPage
    {
        public MenuView()
        {
            InitializeComponent();
            this.BindingContext = new MenuViewModel();
        }
    }
}
