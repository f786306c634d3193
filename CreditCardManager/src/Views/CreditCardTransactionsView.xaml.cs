/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using CreditCardManager.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardTransactionsView : ContentPage
	{
		public CreditCardTransactionsView ()
		{
			// Builds the page from its XAML; named elements are unset until this runs.
			InitializeComponent ();
		}
	}
}
