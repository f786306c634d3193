/*
 * Code-behind for a build-time compiled XAML page, with no logic of its own.
 */
using CreditCardManager.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class HomeView : ContentPage
  {
    public HomeView()
    {
      // Creates the controls declared in the XAML; they don't exist before this call.
      InitializeComponent();
    }
  }
}
