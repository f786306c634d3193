/*
 * Shows a full-screen PIN page bound to a new PinAuthViewModel. On success it closes itself from
 * the modal stack, and also closes the modal below it when fingerprint enrollment is set.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CreditCardManager.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class PINPage : ContentPage
    {
        public PINPage ()
        {
            InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);

	        var model = new ViewModels.PinAuthViewModel();
			BindingContext = model;
        }


        protected override bool OnBackButtonPressed() => false; //Back is disabled


        async void Handle_Success(object sender, EventArgs e)
        {
			var settings = CommonServiceLocator.ServiceLocator.Current.GetInstance<Interfaces.ISettings>();

			// Without fingerprint enrollment only this page is popped; otherwise two modals are
			// popped in sequence, each awaited so the second pop sees the updated stack.
			if (!settings.FingerprintEnroll)
			{
				await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync(true);
				return;
			}

			await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync(true);

			await CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigation>().PopModalAsync(true);
        }
    }
}
