/*
 * Stand-in for Rg.Plugins.Popup: popup pages shown over the app's pages. Popup.Init hands the popup
 * stack to the Forms platform, which shows those pages as overlays and sends them Appearing and
 * Disappearing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Context and bundle are ignored; only the overlay source is set.
        /// </summary>
        public static void Init(Context context, Bundle bundle) =>
            Xamarin.Forms.Platform.Android.Platform.Overlays = () => PopupNavigation.Instance.PopupStack;
    }
}

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// Has none of the plugin's own page members, such as its animation settings or
    /// CloseWhenBackgroundIsClicked.
    /// </summary>
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImplementation();

        sealed class PopupNavigationImplementation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack;

            /// <summary>
            /// The animate flag is ignored here and the page is added at once; the plugin animates
            /// the page in.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                page.Parent = Application.Current;
                stack.Add(page);
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                var page = stack.LastOrDefault() ?? throw new System.IndexOutOfRangeException("No Page in PopupStack");
                stack.Remove(page);
                page.Parent = null;
                return Task.CompletedTask;
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);

        public static Task PopPopupAsync(this INavigation sender, bool animate = true) => PopupNavigation.Instance.PopAsync(animate);
    }
}
