/*
 * Stand-in for the Forms activity and platform: LoadApplication shows the app's main page; after
 * every message on the main looper the platform works out which pages are shown (main page, flyout
 * detail, navigation stacks, modal pages and overlays such as popups), sends Appearing and
 * Disappearing when that changes, and creates the renderers registered for the shown elements,
 * ListView cells included. DisplayAlert opens a dialog that stays until the user answers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        public Platform Platform { get; private set; }

        protected void LoadApplication(Application application)
        {
            Platform = new Platform(this, application);
            application.SendStart();
        }

        public override void OnBackPressed()
        {
            if (Platform != null && Platform.HandleBackPressed())
                return;
            base.OnBackPressed();
        }
    }

    public sealed class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static readonly ConditionalWeakTable<Cell, CellRenderer> cellRenderers = new ConditionalWeakTable<Cell, CellRenderer>();

        readonly List<Page> shown = new List<Page>();
        readonly List<Page> shownOverlays = new List<Page>();
        bool refreshing;

        internal Platform(FormsAppCompatActivity activity, Application application)
        {
            Current?.Detach();
            Current = this;
            Activity = activity;
            Application = application;
            // An alert is only added to Dialogs here, with no native dialog; it stays there until
            // something answers it through its result, whereas Forms shows an Android AlertDialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => Dialogs.Add(args));
            AndroidSystem.Current.Looper.Idle += Refresh;
            Refresh();
        }

        public static Platform Current { get; private set; }

        /// <summary>Pages drawn over the app's pages (popups); a plugin that shows such pages sets it.</summary>
        public static Func<IReadOnlyList<Page>> Overlays { get; set; }

        public FormsAppCompatActivity Activity { get; }
        public Application Application { get; }
        /// <summary>Open dialogs, the newest last.</summary>
        public List<AlertArguments> Dialogs { get; } = new List<AlertArguments>();
        /// <summary>The pages shown, from the main page to the innermost one, modal ones in place of what they cover.</summary>
        public IReadOnlyList<Page> ShownPages => shown;
        public IReadOnlyList<Page> ShownOverlays => shownOverlays;
        public Page CurrentPage => shownOverlays.LastOrDefault() ?? shown.LastOrDefault();
        public Screen Screen => new Screen(this);

        public static IVisualElementRenderer GetRenderer(VisualElement element) => renderers.TryGetValue(element, out var renderer) ? renderer : null;

        public static CellRenderer GetCellRenderer(Cell cell) => cellRenderers.TryGetValue(cell, out var renderer) ? renderer : null;

        void Detach()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            AndroidSystem.Current.Looper.Idle -= Refresh;
        }

        internal bool HandleBackPressed()
        {
            var overlay = shownOverlays.LastOrDefault();
            if (overlay != null)
                return overlay.SendBackButtonPressed();
            var root = Application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? Application.MainPage;
            return root?.SendBackButtonPressed() ?? false;
        }

        /// <summary>Follows what is shown: Appearing, Disappearing and renderers for the shown elements.</summary>
        public void Refresh()
        {
            // Appearing and Disappearing come from this sweep after each main looper message, not
            // from native views being attached and detached as in Forms, so they arrive once the
            // message that changed the pages has finished.
            if (refreshing || !AndroidSystem.Current.Activities.Contains(Activity))
                return;
            refreshing = true;
            try
            {
                var root = Application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? Application.MainPage;
                var pages = new List<Page>();
                Expand(root, pages);
                var overlays = Overlays?.Invoke()?.ToList() ?? new List<Page>();

                foreach (var page in shownOverlays.Where(p => !overlays.Contains(p)).Reverse().ToList())
                    page.SendDisappearing();
                foreach (var page in shown.Where(p => !pages.Contains(p)).Reverse().ToList())
                    page.SendDisappearing();
                var appearing = pages.Where(p => !shown.Contains(p)).Concat(overlays.Where(p => !shownOverlays.Contains(p))).ToList();
                shown.Clear();
                shown.AddRange(pages);
                shownOverlays.Clear();
                shownOverlays.AddRange(overlays);
                foreach (var page in pages.Concat(overlays).Where(p => !p.IsPlatformEnabled))
                    page.IsPlatformEnabled = true;
                foreach (var page in appearing)
                    page.SendAppearing();

                foreach (var page in shown.Concat(shownOverlays))
                    CreateRenderers(page);
            }
            finally
            {
                refreshing = false;
            }
        }

        static void Expand(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            // Only flyout pages and the current page of a navigation page are followed; a
            // TabbedPage's selected child is not added, so it gets no Appearing here, unlike in
            // Forms.
            switch (page)
            {
                case FlyoutPage flyout:
                    Expand(flyout.Flyout, pages);
                    Expand(flyout.Detail, pages);
                    break;
                case NavigationPage navigation:
                    Expand(navigation.CurrentPage, pages);
                    break;
            }
        }

        void CreateRenderers(Element element)
        {
            if (element is VisualElement visual && !renderers.TryGetValue(visual, out _))
            {
                var renderer = CreateHandler(element.GetType()) as IVisualElementRenderer;
                if (renderer != null)
                {
                    renderers.Add(visual, renderer);
                    renderer.SetElement(visual);
                }
            }

            if (element is ListView list && !(element is Page))
            {
                foreach (var cell in Cells(list))
                {
                    if (!cellRenderers.TryGetValue(cell, out _) && CreateHandler(cell.GetType()) is CellRenderer cellRenderer)
                    {
                        cellRenderers.Add(cell, cellRenderer);
                        // No convertView is passed, so no native row is reused, and the list's
                        // native view is the parent only when the list already has a renderer.
                        cellRenderer.GetCell(cell, null, renderers.TryGetValue(list, out var listRenderer) ? listRenderer.View as global::Android.Views.ViewGroup : null, Activity);
                    }
                    if (cell is ViewCell viewCell && viewCell.View != null)
                        CreateRenderers(viewCell.View);
                }
            }

            if (element is FlyoutPage || element is NavigationPage)
                return;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                CreateRenderers(child);
        }

        object CreateHandler(Type elementType)
        {
            var handlerType = Registrar.Registered.GetHandlerType(elementType);
            if (handlerType == null)
                return null;
            var withContext = handlerType.GetConstructor(new[] { typeof(global::Android.Content.Context) });
            return withContext != null ? withContext.Invoke(new object[] { Activity }) : Activator.CreateInstance(handlerType);
        }

        /// <summary>The cells of a list as the list adapter makes them: group headers followed by their rows.</summary>
        internal static IEnumerable<Cell> Cells(ListView list)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var count = (items as IReadOnlyCollection<Cell>)?.Count ?? 0;
            // Every cell of the list is made and rendered here, not only the rows on screen as the
            // Android list adapter does.
            for (int i = 0; i < count; i++)
            {
                if (list.IsGroupingEnabled)
                {
                    var group = items.GetGroup(i);
                    if (group.HeaderContent != null)
                        yield return group.HeaderContent;
                    foreach (var cell in (IEnumerable<Cell>)group)
                        yield return cell;
                }
                else
                {
                    yield return ((IReadOnlyList<Cell>)items)[i];
                }
            }
        }
    }
}
