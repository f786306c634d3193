/*
 * These tests check that the card form's camera button opens the card scanner and that a scan
 * result reaches the form that started it. Each test starts a new AppHost with its own empty data
 * folder and taps through its Screen. It then drives the scanner activity directly, through
 * Scanned, Cancel or SetResult with Finish, and pumps the looper before reading the screen text.
 * Disposing the host fails the test if the looper recorded a crash.
 */
using CreditCardManager.Views;
using Xunit;

namespace CreditCardManager.Tests
{
    public class CameraScanTests
    {
        /// <summary>Card form -> camera button: the scan page is shown and the scanner in front.</summary>
        static Card.IO.CardIOActivity OpenScanner(AppHost app)
        {
            // Tap looks for "fa-camera" as a toolbar item, then as a button or key text, then as a
            // tappable image file.
            app.Screen.Tap("fa-camera");
            Assert.IsType<CreditCardEntryPage>(app.Screen.Page);
            return Assert.IsType<Card.IO.CardIOActivity>(app.System.TopActivity);
        }

        [Fact]
        public void AScannedCardFillsTheForm()
        {
            using var app = new AppHost();
            app.Screen.Tap("Add");
            var scanner = OpenScanner(app);
            Assert.Equal(true, scanner.Intent.Extras["io.card.payment.requireExpiry"]);
            Assert.Equal(true, scanner.Intent.Extras["io.card.payment.requireCardholderName"]);

            // Scanned is called on the activity rather than through a Screen touch, so nothing
            // runs the looper until the Pump below.
            scanner.Scanned(new Card.IO.CreditCard("4111111111111111", 7, 2027, "123", "JANE DOE"));
            app.Pump();

            // Once the scan is handled, the scan page is gone and the card form is shown again.
            Assert.IsType<CreditCardView>(app.Screen.Page);
            Assert.Contains("[entry] Last 4 Digits Card Number*: \"1111\"", app.Text);
            Assert.Contains("[entry] Holder Name: \"JANE DOE\"", app.Text);
            // The form has two pickers labelled "Due Date*", for month and year. Screen names the
            // second one "Due Date* (2)", so 7/2027 shows as 7 and 2027.
            Assert.Contains("[picker] Due Date*: 7", app.Text);
            Assert.Contains("[picker] Due Date* (2): 2027", app.Text);

            // A second scan on the same form overwrites the first, even with no security code
            // given.
            OpenScanner(app).Scanned(new Card.IO.CreditCard("5500000000000004", 11, 2028, null, "JOHN ROE"));
            app.Pump();
            Assert.Contains("[entry] Last 4 Digits Card Number*: \"0004\"", app.Text);
            Assert.Contains("[picker] Due Date*: 11", app.Text);
            Assert.Contains("[picker] Due Date* (2): 2028", app.Text);
        }

        [Fact]
        public void ACancelledScanLeavesTheFormUnchanged()
        {
            using var app = new AppHost();
            app.Screen.Tap("Add");
            app.Screen.Type("Holder Name", "MAX PLANCK");
            var before = app.Text;

            OpenScanner(app).Cancel();
            app.Pump();

            Assert.IsType<CreditCardView>(app.Screen.Page);
            Assert.Equal(before, app.Text);

            // The scanner can also end with another code and an intent that holds no scan result.
            var scanner = OpenScanner(app);
            // This result is neither a scan nor a plain cancel: a user result code with an intent
            // that has no extras.
            scanner.SetResult(Android.App.Result.FirstUser, new Android.Content.Intent());
            scanner.Finish();
            app.Pump();

            Assert.IsType<CreditCardView>(app.Screen.Page);
            Assert.Equal(before, app.Text);
        }

        [Fact]
        public void AScanReachesOnlyTheFormThatStartedIt()
        {
            using var app = new AppHost();
            app.AddCard("Visa Gold");
            app.Screen.TapRow("Visa Gold");
            OpenScanner(app).Cancel();
            app.Pump();
            // Leaving the edit form of the saved card, so that the next scan starts from a new Add
            // form.
            app.Screen.Back();
            app.Screen.Tap("Add");

            OpenScanner(app).Scanned(new Card.IO.CreditCard("4111111111111111", 7, 2027, "123", "MAX PLANCK"));
            app.Pump();

            Assert.IsType<CreditCardView>(app.Screen.Page);
            Assert.Contains("[entry] Holder Name: \"MAX PLANCK\"", app.Text);
            app.AssertNoCrash();
        }
    }
}
