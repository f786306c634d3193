using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreditCardView : Xamarin.Forms.ContentPage
    {
    }
}
