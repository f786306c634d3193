/*
 * Buys a one-time in-app product through CrossInAppBilling and reports the outcome as a
 * PurchaseResult. MakePurchase connects, treats a product the store already lists as bought as
 * success, otherwise starts a purchase, and disconnects in its finally block, also after its early
 * returns. Failures show an alert queued to the main thread rather than awaited.
 */
using CreditCardManager.Interfaces;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CreditCardManager.Services
{
    /// <summary>
    /// Success means the product is owned; ShowSuccessMessage is set only for a purchase completed
    /// in this call.
    /// </summary>
    public class PurchaseResult
    {
        public bool Success { get; set; }
        public bool ShowSuccessMessage { get; set; }
    }


    public class PaymentService
    {
        public static async Task<PurchaseResult> MakePurchase(string productId, IDialogManagerService dialogService)
        {
            try
            {
                var connected = await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase);
                if (!connected)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { dialogService.DisplayAlertAsync("Credit Card Manager", "Couldn't connect to store. Check your internet connection and try again.", "OK"); });
                    return new PurchaseResult { Success = false };
                }

                var alreadyPurchased = await WasItemPurchased(productId);
                if (alreadyPurchased)
                    return new PurchaseResult { Success = true };

                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, productId);
                //possibility that a null here is that the user canceled
                if (purchase == null)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { dialogService.DisplayAlertAsync("Credit Card Manager", "Unable to process payment. Please try again.", "OK"); });
                }
                else
                {
                    //State of the purchase
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        // Only the Purchased state succeeds; other states reach the failure result
                        // at the end with no alert.
                        return new PurchaseResult { Success = true, ShowSuccessMessage = true };
                    }
                }
            }
            catch (Exception)
            {
                // Errors from connecting, querying or purchasing land here, and the method then
                // returns failure.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { dialogService.DisplayAlertAsync("Credit Card Manager", "An error occured while processing payment. Please try again.", "OK"); });
            }
            finally
            {
                //Disconnect, it is okay if we never connected
                await CrossInAppBilling.Current.DisconnectAsync();
            }
            return new PurchaseResult { Success = false };
        }

        private static async Task<bool> WasItemPurchased(string productId)
        {
            // A null list counts as not purchased; exceptions propagate to the catch in
            // MakePurchase.
            var items = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
            //check for null just in case
            if (items?.Any(p => p.ProductId == productId) == true)
            {
                //we have this item
                return true;
            }

            return false;
        }
    }
}
