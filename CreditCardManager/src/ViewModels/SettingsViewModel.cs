/*
 * Backs the settings screen: buying or restoring the ad-free option, setting a PIN and turning
 * fingerprint unlock on or off. The constructor copies the stored PIN and fingerprint flag into
 * local fields. Buying goes from PaymentCommand to MakePurchase, which connects, checks for an
 * existing purchase through WasItemPurchased, buys, and disconnects. Only a true result sets
 * IsAdFree and saves. The Pin and ConfirmPin setters save, warn or clear on each change.
 * EnrollCommand runs after the FingerprintEnroll toggle has changed; it authenticates before
 * saving the new value and flips the toggle back on failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CreditCardManager.Interfaces;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private Command paymentCommand;
        private Command restoreCommand;
        private readonly ISettings settings;
        private Command enrollCommand;
        /// <summary>
        /// The toggle's local state. It can differ from settings.FingerprintEnroll until
        /// EnrollCommand saves it or reverts it.
        /// </summary>
        private bool fingerprintEnroll;
        private string pin;
        private string confirmPin;

        public SettingsViewModel(ISettings settings)
        {
            this.settings = settings;
            pin = settings.Pin;
            // Confirm starts equal to the stored PIN, so a stored PIN counts as already confirmed.
            confirmPin = pin;
            fingerprintEnroll = settings.FingerprintEnroll;
        }

        public Command PaymentCommand
        {
            get
            {
                if (paymentCommand == null)
                {
                    paymentCommand = new Command(async () =>
                    {
                        // MakePurchase shows its own failure alerts, so on false this command just
                        // does nothing.
                        if (await MakePurchase())
                        {
                            settings.IsAdFree = true;
                            await settings.SaveSettings();
                            Device.BeginInvokeOnMainThread(() => {
                                // The ads are not removed here; the message only asks the user to
                                // restart.
                                Application.Current.MainPage.DisplayAlert("Card Manager", "Thank you for your purchase! Please restart the app to remove the ads.", "OK");
                            });
                        }
                    });
                }

                return paymentCommand;
            }
        }
        public Command RestoreCommand
        {
            get
            {
                if (restoreCommand == null)
                {
                    restoreCommand = new Command(async () =>
                    {
                        // Looks for the same product id among past in-app purchases. Both outcomes
                        // end with an alert.
                        if (await WasItemPurchased("cmadfree"))
                        {
                            settings.IsAdFree = true;
                            await settings.SaveSettings();
                            Device.BeginInvokeOnMainThread(() => {
                                Application.Current.MainPage.DisplayAlert("Card Manager", "Thank you for your purchase! Please restart the app to remove the ads.", "OK");
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() => {
                                Application.Current.MainPage.DisplayAlert("Card Manager", "Could not find your previous purchase! Please try again.", "OK");
                            });
                        }
                    });
                }

                return restoreCommand;
            }
        }

        public bool IsRestoreVisible
        {
            get
            {
                // Returns false unconditionally.
                return false;
            }
        }

        /// <summary>
        /// Returns true when the product is already owned or the new purchase comes back in the
        /// Purchased state. Every other path returns false. The finally block disconnects the
        /// billing client on every path, including the early returns and exceptions.
        /// </summary>
        private async Task<bool> MakePurchase()
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                string productId = "cmadfree";
                var connected = await billing.ConnectAsync(ItemType.InAppPurchase);
                // An offline store gives false with its own alert, before any purchase lookup.
                if (!connected)
                {
                    //we are offline or can't connect, don't try to purchase
                    Device.BeginInvokeOnMainThread(() => {
                        Application.Current.MainPage.DisplayAlert("Card Manager", "Couldn't connect to store. Check your internet connection and try again.", "OK");
                    });
                    return false;
                }


                // An existing purchase counts as success without buying again, so the payment
                // command still grants ad-free.
                if (await WasItemPurchased(productId))
                {
                    return true;
                }

                var purchase = await billing.PurchaseAsync(productId, Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase, productId);

                //possibility that a null came through.
                if (purchase == null)
                {
                    Device.BeginInvokeOnMainThread(() => {
                        Application.Current.MainPage.DisplayAlert("Card Manager", "Unable to process payment. Please try again.", "OK");
                    });
                }
                else
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;

                    // Any other purchase state falls through to the final return false, with no
                    // alert.
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from connecting, looking up or buying shows one generic alert and
                // leads to false.
                Device.BeginInvokeOnMainThread(() => {
                    Application.Current.MainPage.DisplayAlert("Card Manager", "An error occured while processing payment. Please try again.", "OK");
                });
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the store's purchase list exists and contains the given product
        /// id. A null list, no match or any exception all return false without an alert, so callers
        /// treat an error the same as "not purchased".
        /// </summary>
        private async Task<bool> WasItemPurchased(string productId)
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
                // The ?? false turns a null purchase list into "not purchased".
                if (purchases?.Any(p => p.ProductId == productId) ?? false)
                {
                    return true;

                }

                return false;

            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception)
            {
            }
            return false;
        }

        public bool FingerprintEnroll
        {
            get => fingerprintEnroll;
            set
            {
                // Setting this only updates local state and the binding; EnrollCommand is what
                // saves it.
                if (value == fingerprintEnroll)
                    return;
                fingerprintEnroll = value;
                OnPropertyChanged(nameof(FingerprintEnroll));
            }
        }
        /// <summary>
        /// After every change, three separate checks run. With pin "1234" and confirm "1234", the
        /// PIN is saved and UsePin turned on. With "1235" against "1234", a mismatch warning is
        /// shown. With both empty, a stored PIN and fingerprint unlock off, the stored PIN is
        /// cleared. A matching 3-character PIN does nothing.
        /// </summary>
        public string Pin
        {
            get => pin;
            set
            {
                if (pin == value)
                    return;
                pin = value;
                OnPropertyChanged(nameof(Pin));
                // Saves only when both fields match and are exactly four characters. Shorter or
                // longer input is kept locally but not saved.
                if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(confirmPin) && pin == confirmPin && pin.Length == 4)
                {
                    settings.Pin = pin;
                    settings.UsePin = true;
                    settings.SaveSettings();
                    Application.Current.MainPage.DisplayAlert("PIN", "Your PIN is saved.", "OK");
                }
                // Warns only once both fields have four characters, so no warning appears while
                // the user is still typing.
                if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(confirmPin) && pin != confirmPin && pin.Length == 4 && confirmPin.Length == 4)
                {
                    Application.Current.MainPage.DisplayAlert("Warning", "PIN does not match the confirm PIN.", "OK");
                    return;
                }
                // Clearing is skipped while fingerprint unlock is stored as on, because that mode
                // keeps a stored PIN.
                if (string.IsNullOrEmpty(pin) && string.IsNullOrEmpty(confirmPin) && !string.IsNullOrEmpty(settings.Pin) && !settings.FingerprintEnroll)
                {
                    settings.Pin = pin;
                    settings.UsePin = false;
                    settings.SaveSettings();
                    Application.Current.MainPage.DisplayAlert("PIN", "Your PIN is cleared.", "OK");
                }
            }
        }
        /// <summary>
        /// Repeats Pin's three checks, so the result doesn't depend on which field the user fills
        /// last.
        /// </summary>
        public string ConfirmPin
        {
            get => confirmPin;
            set
            {
                if (confirmPin == value)
                    return;
                confirmPin = value;
                OnPropertyChanged(nameof(ConfirmPin));
                if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(confirmPin) && pin == confirmPin && pin.Length == 4)
                {
                    settings.Pin = pin;
                    settings.UsePin = true;
                    settings.SaveSettings();
                    Application.Current.MainPage.DisplayAlert("PIN", "Your PIN is saved.", "OK");
                }
                if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(confirmPin) && pin != confirmPin && confirmPin.Length == 4 && pin.Length == 4)
                {
                    Application.Current.MainPage.DisplayAlert("Warning", "PIN does not match the confirm PIN.", "OK");
                    return;
                }
                if (string.IsNullOrEmpty(pin) && string.IsNullOrEmpty(confirmPin) && !string.IsNullOrEmpty(settings.Pin) && !settings.FingerprintEnroll)
                {
                    settings.Pin = pin;
                    settings.UsePin = false;
                    settings.SaveSettings();
                    Application.Current.MainPage.DisplayAlert("PIN", "Your PIN is cleared.", "OK");
                }
            }
        }
        public bool IsPinVisible
        {
            get
            {
                // PIN entry applies only on Android. The same check also decides whether
                // EnrollCommand validates and stores a PIN.
                return Device.RuntimePlatform == "Android";
            }
        }

        public Command EnrollCommand
        {
            get
            {
                if (enrollCommand == null)
                {
                    // The command parameter is ignored.
                    enrollCommand = new Command(async (o) =>{
                        // Nothing happens unless the toggle differs from the stored flag.
                        if (settings.FingerprintEnroll != fingerprintEnroll)
                        {
                            // Both turning fingerprint unlock on and turning it off need a
                            // successful fingerprint check first.
                            var result = await CrossFingerprint.Current.AuthenticateAsync("confirm with your fingerprint.");
                            if (result.Authenticated)
                            {
                                // Turning it on under Android needs a four-character PIN that
                                // matches its confirmation. Each failed check shows an alert,
                                // flips the toggle back and raises a change so the switch shows
                                // the reverted value.
                                if (fingerprintEnroll)
                                {
                                    if (IsPinVisible)
                                    {
                                        if (string.IsNullOrEmpty(pin) || string.IsNullOrEmpty(confirmPin))
                                        {
                                            await Application.Current.MainPage.DisplayAlert("Warning", "PIN or confirm PIN could not be empty.", "OK");
                                            fingerprintEnroll = !fingerprintEnroll;
                                            OnPropertyChanged(nameof(FingerprintEnroll));
                                            return;
                                        }
                                        if (pin != confirmPin)
                                        {
                                            await Application.Current.MainPage.DisplayAlert("Warning", "PIN does not match the confirm PIN.", "OK");
                                            fingerprintEnroll = !fingerprintEnroll;
                                            OnPropertyChanged(nameof(FingerprintEnroll));
                                            return;
                                        }
                                        if (pin.Length != 4)
                                        {
                                            await Application.Current.MainPage.DisplayAlert("Warning", "PIN should be 4 digits long.", "OK");
                                            fingerprintEnroll = !fingerprintEnroll;
                                            OnPropertyChanged(nameof(FingerprintEnroll));
                                            return;
                                        }
                                        // In fingerprint mode a PIN is still stored but UsePin is
                                        // off; the SaveSettings call below persists both.
                                        settings.UsePin = false;
                                        settings.Pin = pin;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(confirmPin) && pin == confirmPin && pin.Length == 4 && IsPinVisible)
                                {
                                    // Turning fingerprint unlock off under Android, with a valid
                                    // matching PIN, switches PIN unlock back on.
                                    settings.Pin = pin;
                                    settings.UsePin = true;
                                    await settings.SaveSettings();
                                }
                                // The toggle is stored only on this successful path.
                                settings.FingerprintEnroll = fingerprintEnroll;
                                await settings.SaveSettings();
                            }
                            else
                            {
                                // NotAvailable gets a message asking the user to enroll a
                                // fingerprint; any other failure gets a retry message.
                                if (result.Status == FingerprintAuthenticationResultStatus.NotAvailable)
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", "This option needs an enrolled fingerprint to work properly. Please enroll a fingerprint first.", "OK");
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", "Unable to enroll your fingerprint. Please try again.", "OK");
                                }

                                // After a failed or cancelled check, the toggle goes back to the
                                // stored value and the change is raised so the switch updates.
                                fingerprintEnroll = !fingerprintEnroll;
                                OnPropertyChanged(nameof(FingerprintEnroll));
                            }
                        }
                    });
                }

                return enrollCommand;
            }
        }
    }
}
