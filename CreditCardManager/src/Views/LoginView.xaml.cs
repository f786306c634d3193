/*
 * Code-behind for a XAML-compiled login page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
	{
		public LoginView ()
		{
			InitializeComponent ();
		}
	}
}
