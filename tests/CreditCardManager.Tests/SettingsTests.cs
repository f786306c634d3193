/*
 * Drives the settings, PIN lock, fingerprint lock, payment and About screens through an AppHost,
 * and checks both the rendered text and the values stored in ISettings. Each test builds its own
 * AppHost in a using declaration. It reads results from app.Text and app.Screen.Page, and reads
 * stored values from the ISettings instance that the service locator holds. EnableFingerprintLogin
 * builds on TypePins: it enrolls a finger, saves PIN 1234 and turns the fingerprint switch on, so
 * tests that call it start with both locks set. app.Restart is used to check what a saved setting
 * survives and which lock page opens first.
 */
using System.Linq;
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using CreditCardManager.Views;
using Plugin.Fingerprint;
using Xamarin.Forms;
using Xunit;

namespace CreditCardManager.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Exact label of the fingerprint switch; Flip and the "[switch] ...: on/off" assertions
        /// match on this text.
        /// </summary>
        const string FingerprintSwitch = "Use your fingerprint for login";

        /// <summary>
        /// Resolved again on every read, so after app.Restart the tests read whatever ISettings
        /// instance the locator holds then.
        /// </summary>
        static ISettings Settings => ServiceLocator.Current.GetInstance<ISettings>();

        /// <summary>
        /// Opens Settings through the menu only when another page is showing, so repeated calls
        /// keep typing into the same page. The tests show that typing the confirm field is what
        /// makes the page validate and save.
        /// </summary>
        static void TypePins(AppHost app, string pin, string confirm)
        {
            if (!(app.Screen.Page is SettingsView))
                app.Menu("Settings");
            app.Screen.Type("Enter PIN", pin);
            app.Screen.Type("Confirm PIN", confirm);
        }

        /// <summary>
        /// Taps one key per character, so "1234" taps the keys labelled "1", "2", "3" and "4" on
        /// the PIN keypad.
        /// </summary>
        static void TapKeys(AppHost app, string digits)
        {
            foreach (var digit in digits)
                app.Screen.Tap(digit.ToString());
        }

        /// <summary>
        /// Order matters: the switch refuses to turn on until a finger is enrolled and a PIN is
        /// saved. The "PIN saved" dialog must be dismissed before the switch can be flipped.
        /// </summary>
        static void EnableFingerprintLogin(AppHost app)
        {
            FingerprintSensor.Enroll();
            TypePins(app, "1234", "1234");
            app.Screen.Answer("OK");
            app.Screen.Flip(FingerprintSwitch);
            app.Screen.Answer(FingerprintSensor.EnrolledFinger);
        }

        [Fact]
        public void PinIsSavedWhenBothFieldsMatchKeptAfterRestartAndClearedWhenBothAreEmptied()
        {
            // After the restart the PIN lock is showing, so the saved PIN is tapped in before
            // ISettings is checked.
            using var app = new AppHost();
            TypePins(app, "1234", "1234");
            Assert.Contains("[dialog] PIN: Your PIN is saved.", app.Text);
            app.Screen.Answer("OK");
            app.Restart();
            TapKeys(app, "1234");
            Assert.Equal("1234", Settings.Pin);
            Assert.True(Settings.UsePin);

            // When fingerprint login is off, emptying both fields clears the PIN and turns UsePin
            // off instead of raising a validation warning.
            TypePins(app, "", "");
            Assert.Contains("[dialog] PIN: Your PIN is cleared.", app.Text);
            Assert.True(string.IsNullOrEmpty(Settings.Pin));
            Assert.False(Settings.UsePin);
        }

        [Fact]
        public void PinRulesThreeDigitsAndMismatchSaveNothingUntilTheConfirmMatches()
        {
            using var app = new AppHost();
            // A three-digit PIN is ignored with no dialog, and Pin stays null.
            TypePins(app, "123", "123");
            Assert.DoesNotContain("[dialog]", app.Text);
            Assert.Null(Settings.Pin);

            TypePins(app, "1234", "1243");
            Assert.Contains("[dialog] Warning: PIN does not match the confirm PIN.", app.Text);
            app.Screen.Answer("OK");
            Assert.Null(Settings.Pin);
            Assert.False(Settings.UsePin);

            // Retyping only the confirm field, so that it matches, saves the PIN without the first
            // field being entered again.
            app.Screen.Type("Confirm PIN", "1234");
            Assert.Contains("Your PIN is saved.", app.Text);
            Assert.Equal("1234", Settings.Pin);
        }

        [Fact]
        public void PinLockOpensTheMainPageOnlyForTheSavedPin()
        {
            using var app = new AppHost();
            TypePins(app, "1234", "1234");
            app.Screen.Answer("OK");
            app.Restart();
            Assert.IsType<PINPage>(app.Screen.Page);

            // A wrong PIN keeps the lock page open and resets the indicator to four empty circles.
            TapKeys(app, "1243");
            Assert.IsType<PINPage>(app.Screen.Page);
            Assert.Contains("[label] ○○○○", app.Text);

            // Back on the lock page sends the app away instead of getting past the lock, and
            // launching the app again shows the lock once more.
            app.Screen.Back();
            Assert.Contains("(the app is not shown)", app.Text);
            app.System.Launch();
            Assert.IsType<PINPage>(app.Screen.Page);

            TapKeys(app, "1234");
            Assert.IsType<HomeView>(app.Screen.Page);
            // The lock page is not left on the modal stack after unlocking.
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void FingerprintSwitchNeedsAnEnrolledFingerAndAPin()
        {
            using var app = new AppHost();
            app.Menu("Settings");
            app.Screen.Flip(FingerprintSwitch);
            // With no enrolled finger, flipping the switch shows this error and the switch falls
            // back to off.
            Assert.Contains("[dialog] Error: This option needs an enrolled fingerprint to work properly. Please enroll a fingerprint first.", app.Text);
            app.Screen.Answer("OK");
            Assert.Contains($"[switch] {FingerprintSwitch}: off", app.Text);

            // A finger is enrolled but no PIN is saved yet, so the fingerprint is accepted and the
            // missing PIN is reported instead.
            FingerprintSensor.Enroll();
            app.Screen.Flip(FingerprintSwitch);
            app.Screen.Answer(FingerprintSensor.EnrolledFinger);
            Assert.Contains("[dialog] Warning: PIN or confirm PIN could not be empty.", app.Text);
            app.Screen.Answer("OK");
            Assert.Contains($"[switch] {FingerprintSwitch}: off", app.Text);
            Assert.False(Settings.FingerprintEnroll);

            EnableFingerprintLogin(app);
            Assert.Contains($"[switch] {FingerprintSwitch}: on", app.Text);
            Assert.True(Settings.FingerprintEnroll);
        }

        [Fact]
        public void FingerprintLockOpensOnTheEnrolledFingerOrThePinFallback()
        {
            using var app = new AppHost();
            EnableFingerprintLogin(app);

            app.Restart();
            // With fingerprint login on, a restart opens LoginView, and the enrolled finger leads
            // straight to HomeView.
            Assert.IsType<LoginView>(app.Screen.Page);
            app.Screen.Answer(FingerprintSensor.EnrolledFinger);
            Assert.IsType<HomeView>(app.Screen.Page);

            app.Restart();
            app.Screen.Answer(FingerprintSensor.OtherFinger);
            Assert.IsType<LoginView>(app.Screen.Page);
            // A rejected finger leaves one system prompt open, which offers "Use PIN" as the
            // fallback to the PIN page.
            Assert.Single(app.System.Prompts);
            app.Screen.Answer("Use PIN");
            Assert.IsType<PINPage>(app.Screen.Page);
            TapKeys(app, "1234");
            Assert.IsType<HomeView>(app.Screen.Page);
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);

            // A sensor that can no longer authenticate answers at once: the PIN page takes over.
            FingerprintSensor.HasEnrolledFinger = false;
            app.Restart();
            Assert.IsType<PINPage>(app.Screen.Page);
            TapKeys(app, "1234");
            Assert.IsType<HomeView>(app.Screen.Page);
        }

        [Fact]
        public void WhileFingerprintLoginIsOnThePinIsNotClearedAndAChangedPinStillUnlocksTheFallback()
        {
            using var app = new AppHost();
            EnableFingerprintLogin(app);
            // While fingerprint login is on, emptying both fields does nothing: no dialog appears
            // and the stored PIN stays 1234.
            TypePins(app, "", "");
            Assert.DoesNotContain("[dialog]", app.Text);
            Assert.Equal("1234", Settings.Pin);

            TypePins(app, "5678", "5678");
            app.Screen.Answer("OK");
            app.Restart();
            // Choosing "Use PIN" at the fingerprint prompt checks the fallback against the changed
            // PIN.
            app.Screen.Answer("Use PIN");
            TapKeys(app, "5678");
            Assert.IsType<HomeView>(app.Screen.Page);
            Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void UnpaidStoreLeavesTheAppWithAdsAndRestoreHidden()
        {
            using var app = new AppHost();
            app.Menu("Settings");
            // Restore payment stays hidden, and the failed one-time payment leaves IsAdFree false.
            Assert.DoesNotContain("Restore payment", app.Text);
            app.Screen.Tap("One-time payment");
            Assert.Contains("[dialog] Card Manager: Unable to process payment. Please try again.", app.Text);
            app.Screen.Answer("OK");
            Assert.False(Settings.IsAdFree);
        }

        [Fact]
        public void AboutLinkOpensTheSiteInTheBrowser()
        {
            using var app = new AppHost();
            app.Menu("About");
            Assert.IsType<AboutView>(app.Screen.Page);
            app.Screen.Tap("midanex.bg");
            // Single throws unless exactly one external intent was raised; an ActionView intent
            // with the link as its data hands the page to the system browser.
            var intent = app.System.ExternalIntents.Single();
            Assert.Equal(Android.Content.Intent.ActionView, intent.Action);
            Assert.Equal("https://midanex.bg", intent.Data.ToString());
        }
    }
}
