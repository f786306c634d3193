/*
 * Code-behind for the master-detail main page, which loads its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CreditCardManager.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainView : MasterDetailPage
    {
        public MainView()
        {
            InitializeComponent();

            // Assigned after InitializeComponent, so it overrides any MasterBehavior set in the
            // XAML.
            this.MasterBehavior = MasterBehavior.SplitOnPortrait;
        }
    }
}
