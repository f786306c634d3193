/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransactionsView : ContentPage
	{
		public TransactionsView ()
		{
			// Creates the XAML-declared controls; named elements are null until this runs.
			InitializeComponent ();
		}
	}
}
