/*
 * Exposes one lazily created command that hands a fixed web address to the platform to open; the
 * constructor does nothing.
 */
using System;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        Command linkMidanexCommand;

        public AboutViewModel()
        {

        }

        public Command LinkMidanexCommand => linkMidanexCommand ?? (linkMidanexCommand = new Command(() => Device.OpenUri(new Uri("https://midanex.bg"))));
    }
}
