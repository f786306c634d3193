/*
 * The stand-in's own plain screen: what the shown pages hold, as lines of text, and the user's
 * touches on it (tap a button, toolbar item, menu entry or key; tap a list row or one of its
 * context actions; type into an entry; pick a picker value; flip a switch; set a date; answer a
 * dialog or a system prompt; go back). Each touch lets the main looper run until the app is idle.
 * Fields are named by the label of the row they stand in (else their placeholder); a second field
 * of the same kind and name gets " (2)".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Android.StandIn;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class Screen
    {
        readonly Platform platform;

        internal Screen(Platform platform) { this.platform = platform; }

        public static Screen Current => Platform.Current?.Screen;

        public Page Page => platform.CurrentPage;

        static MainLooper Looper => AndroidSystem.Current.Looper;

        /// <summary>The shown elements of the current page (popup, modal or innermost page), in order.</summary>
        public IEnumerable<Element> Elements => Page == null ? Enumerable.Empty<Element>() : Walk(Page);

        public T Find<T>() where T : Element => Elements.OfType<T>().FirstOrDefault();

        public IEnumerable<T> FindAll<T>() where T : Element => Elements.OfType<T>();

        public override string ToString() => string.Join(Environment.NewLine, Lines());

        public IReadOnlyList<string> Lines()
        {
            var lines = new List<string>();
            // When the platform's activity is not among the system's live activities, the listing
            // stops at this one line and shows no page, dialog or prompt.
            if (!AndroidSystem.Current.Activities.Contains(platform.Activity))
            {
                lines.Add("(the app is not shown)");
                return lines;
            }
            var page = Page;
            if (page != null)
                lines.Add($"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)} ==");
            if (platform.ShownPages.FirstOrDefault() is FlyoutPage flyout && flyout.IsPresented && !platform.ShownOverlays.Any())
                lines.Add("[menu] " + string.Join(" | ", Walk(flyout.Flyout).OfType<Button>().Select(b => b.Text)));
            if (page != null)
            {
                foreach (var item in Toolbar())
                    lines.Add("[toolbar] " + Name(item));
                var fields = Fields();
                foreach (var element in Elements)
                {
                    var line = Describe(element, fields);
                    if (line != null)
                        lines.AddRange(line.Split(Environment.NewLine));
                }
            }
            foreach (var dialog in platform.Dialogs)
                lines.Add($"[dialog] {dialog.Title}: {dialog.Message} " + string.Join(" ", new[] { dialog.Cancel, dialog.Accept }.Where(c => c != null).Select(c => $"[{c}]")));
            foreach (var prompt in AndroidSystem.Current.Prompts)
                lines.Add($"[prompt] {prompt.Text} " + string.Join(" ", prompt.Choices.Select(c => $"[{c}]")));
            return lines;
        }

        string Describe(Element element, List<(string Kind, string Name, Element Element)> fields)
        {
            string FieldName(string kind) => fields.First(f => f.Element == element && f.Kind == kind).Name;
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    return string.IsNullOrWhiteSpace(text) ? null : "[label] " + text;
                case Entry entry:
                    var value = entry.IsPassword ? new string('•', entry.Text?.Length ?? 0) : entry.Text;
                    return $"[entry] {FieldName("entry")}: \"{value}\"" + (string.IsNullOrEmpty(entry.Placeholder) ? "" : $" ({entry.Placeholder})");
                case Picker picker:
                    return $"[picker] {FieldName("picker")}: {(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "")}";
                case DatePicker date:
                    // The "d" format is written as dd.MM.yyyy in the invariant culture, so the
                    // line is the same on every machine; Xamarin.Forms' Android date picker
                    // formats "d" with the current culture's short date pattern instead.
                    return $"[date] {FieldName("date")}: {date.Date.ToString(date.Format == "d" ? "dd.MM.yyyy" : date.Format, CultureInfo.InvariantCulture)}";
                case Switch toggle:
                    return $"[switch] {FieldName("switch")}: {(toggle.IsToggled ? "on" : "off")}";
                case Button button:
                    return "[button] " + button.Text;
                case ListView list:
                    return string.Join(Environment.NewLine, Platform.Cells(list).Select(c => RowLine(list, c)).DefaultIfEmpty("[list] (empty)"));
                case Image image when image.Source is FileImageSource file && !InRow(image):
                    return "[image] " + file.File;
                case ProgressBar progress when !InRow(progress):
                    return $"[progress] {progress.Progress:0.00}";
                case ActivityIndicator busy when busy.IsRunning:
                    return "[busy]";
                case View view when IsKey(view) && !(view is Button):
                    return "[key] " + KeyText(view);
                default:
                    return null;
            }
        }

        static bool InRow(Element element) => element.Parent != null && (element.Parent is Cell || InRow(element.Parent));

        string RowLine(ListView list, Cell cell)
        {
            var header = list.IsGroupingEnabled && IsHeader(list, cell);
            var text = RowText(cell);
            var actions = cell.ContextActions.Count == 0 ? "" : " {" + string.Join(", ", cell.ContextActions.Select(a => a.Text)) + "}";
            return (header ? "[header] " : "[row] ") + text + actions;
        }

        static bool IsHeader(ListView list, Cell cell)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var count = (items as IReadOnlyCollection<Cell>)?.Count ?? 0;
            for (int i = 0; i < count; i++)
                if (items.GetGroup(i).HeaderContent == cell)
                    return true;
            return false;
        }

        static string RowText(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell:
                    return string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)));
                case ViewCell viewCell when viewCell.View != null:
                    var parts = new List<string>();
                    foreach (var element in Walk(viewCell.View))
                    {
                        if (element is Label label && !string.IsNullOrWhiteSpace(LabelText(label)))
                            parts.Add(LabelText(label));
                        else if (element is Image image && image.Source is FileImageSource file && !string.IsNullOrEmpty(file.File))
                            parts.Add($"[{file.File}]");
                        else if (element is Image && element.GetType().GetProperty("Icon")?.GetValue(element) is string icon && icon.Length > 0)
                            parts.Add($"[{icon}]");
                        else if (element is ProgressBar progress)
                            parts.Add($"progress {progress.Progress:0.00}");
                    }
                    return string.Join(" | ", parts);
                default:
                    return cell.ToString();
            }
        }

        static string LabelText(Label label) =>
            (label.FormattedText?.ToString() ?? label.Text)?.Replace("\r", "").Replace("\n", " ").Trim();

        static bool IsKey(View view) =>
            view.GetType().GetProperty("Text")?.PropertyType == typeof(string) && typeof(ICommand).IsAssignableFrom(view.GetType().GetProperty("Command")?.PropertyType ?? typeof(object));

        static string KeyText(Element element) => element.GetType().GetProperty("Text")?.GetValue(element) as string;

        IEnumerable<ToolbarItem> Toolbar() =>
            (Page?.ToolbarItems ?? Enumerable.Empty<ToolbarItem>()).Where(t => !(t.GetType().GetProperty("IsVisible")?.GetValue(t) is bool visible) || visible);

        static string Name(ToolbarItem item) => !string.IsNullOrEmpty(item.Text) ? item.Text : item.Icon?.File;

        /// <summary>
        /// An invisible element hides its whole subtree. A ListView is yielded but not entered, so
        /// row contents never show up as loose labels or fields; rows are read through
        /// Platform.Cells and RowText.
        /// </summary>
        static IEnumerable<Element> Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var inner in Walk(child))
                    yield return inner;
        }

        List<(string Kind, string Name, Element Element)> Fields()
        {
            var fields = new List<(string Kind, string Name, Element Element)>();
            foreach (var element in Elements)
            {
                var kind = element is Entry ? "entry" : element is Picker ? "picker" : element is DatePicker ? "date" : element is Switch ? "switch" : null;
                if (kind == null)
                    continue;
                var name = RowLabel(element) ?? (element as Entry)?.Placeholder ?? kind;
                // Same-named fields of one kind are numbered by how many already exist. For three
                // entries all named Name, the first gets "Name", the second finds 1 and gets "Name
                // (2)", and the third finds 2 ("Name" and "Name (2)") and gets "Name (3)".
                var same = fields.Count(f => f.Kind == kind && (f.Name == name || f.Name.StartsWith(name + " (")));
                fields.Add((kind, same == 0 ? name : $"{name} ({same + 1})", element));
            }
            return fields;
        }

        /// <summary>The label that heads the row the element stands in: the first child of an enclosing layout, when it is a label.</summary>
        static string RowLabel(Element element)
        {
            for (Element branch = element, parent = element.Parent; parent != null && !(parent is Page); branch = parent, parent = parent.Parent)
            {
                var first = ((IElementController)parent).LogicalChildren.FirstOrDefault();
                if (first is Label label && first != branch)
                    return LabelText(label);
            }
            return null;
        }

        Element Field(string kind, string name)
        {
            var field = Fields().FirstOrDefault(f => f.Kind == kind && f.Name == name);
            if (field.Element == null)
                throw new InvalidOperationException($"No {kind} '{name}' on the screen:{Environment.NewLine}{this}");
            return field.Element;
        }

        /// <summary>
        /// Every touch except Answer passes through here. That is why a touch is refused while a
        /// dialog or system prompt is open, and Answer is the only way to close one.
        /// </summary>
        void Touch(Action action)
        {
            if (platform.Dialogs.Count > 0 || AndroidSystem.Current.Prompts.Count > 0)
                throw new InvalidOperationException($"A dialog is open; answer it first:{Environment.NewLine}{this}");
            action();
            Looper.Pump();
        }

        /// <summary>Taps a button, key, toolbar item, a tappable image (by its file) or (while the menu is open) a menu entry by its text.</summary>
        public void Tap(string text) => Touch(() =>
        {
            var item = Toolbar().FirstOrDefault(t => Name(t) == text);
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
                return;
            }
            var candidates = Elements;
            if (platform.ShownPages.FirstOrDefault() is FlyoutPage flyout && flyout.IsPresented)
                candidates = Walk(flyout.Flyout).Concat(candidates);
            var target = candidates.OfType<View>().FirstOrDefault(v => (v is Button || IsKey(v)) && KeyText(v) == text)
                ?? candidates.OfType<Image>().FirstOrDefault(i => i.Source is FileImageSource file && file.File == text && i.GestureRecognizers.Count > 0)
                ?? throw new InvalidOperationException($"Nothing to tap named '{text}' on the screen:{Environment.NewLine}{this}");
            if (target is Image)
            {
                foreach (var tap in target.GestureRecognizers.OfType<TapGestureRecognizer>())
                    if (tap.Command?.CanExecute(tap.CommandParameter) == true)
                        tap.Command.Execute(tap.CommandParameter);
            }
            else if (Platform.GetRenderer(target)?.View is global::Android.Views.View native && NativeButton(native, text) is global::Android.Widget.Button button)
                button.PerformClick();
            else if (target is Button formsButton)
                ((IButtonController)formsButton).SendClicked();
            else
            {
                var command = (ICommand)target.GetType().GetProperty("Command").GetValue(target);
                var parameter = target.GetType().GetProperty("CommandParameter")?.GetValue(target);
                if (command?.CanExecute(parameter) == true)
                    command.Execute(parameter);
            }
        });

        static global::Android.Widget.Button NativeButton(global::Android.Views.View view, string text)
        {
            if (view is global::Android.Widget.Button button && button.Text == text)
                return button;
            if (view is global::Android.Views.ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    if (NativeButton(group.GetChildAt(i), text) is global::Android.Widget.Button found)
                        return found;
            return null;
        }

        /// <summary>Opens the flyout menu (the hamburger button).</summary>
        public void OpenMenu() => Touch(() => ((FlyoutPage)platform.ShownPages.First()).IsPresented = true);

        (ListView List, Cell Cell) Row(string text)
        {
            foreach (var list in FindAll<ListView>())
                foreach (var cell in Platform.Cells(list))
                    if (!IsHeader(list, cell) && RowText(cell).Contains(text))
                        return (list, cell);
            throw new InvalidOperationException($"No row with '{text}' on the screen:{Environment.NewLine}{this}");
        }

        /// <summary>Taps the first list row whose text holds <paramref name="text"/>.</summary>
        public void TapRow(string text) => Touch(() =>
        {
            var (list, cell) = Row(text);
            var previous = list.SelectedItem == null ? null : Platform.Cells(list).FirstOrDefault(c => c.BindingContext == list.SelectedItem);
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var position = items.GetGroupAndIndexOfItem(cell.BindingContext);
            // Selection changes are reported only when the tapped row is not already selected: the
            // old row's renderer is told first, then the new one's. Tapping the selected row again
            // reports only the tap.
            if (previous != null && previous != cell)
                Platform.GetCellRenderer(previous)?.NotifySelectionChanged();
            if (previous != cell)
                Platform.GetCellRenderer(cell)?.NotifySelectionChanged();
            if (list.IsGroupingEnabled)
                list.NotifyRowTapped(position.Item1, position.Item2, cell);
            else
                list.NotifyRowTapped(position.Item2, cell);
        });

        /// <summary>Long-presses a row and chooses one of its context actions.</summary>
        public void RowAction(string rowText, string action) => Touch(() =>
        {
            var (_, cell) = Row(rowText);
            var item = cell.ContextActions.FirstOrDefault(a => a.Text == action)
                ?? throw new InvalidOperationException($"The row '{rowText}' has no action '{action}'.");
            ((IMenuItemController)item).Activate();
        });

        public void Type(string field, string text) => Touch(() =>
        {
            var entry = (Entry)Field("entry", field);
            // A negative MaxLength means no cut; otherwise the text is clipped, so MaxLength 4 and
            // "123456" give "1234".
            entry.Text = entry.MaxLength >= 0 && text.Length > entry.MaxLength ? text.Substring(0, entry.MaxLength) : text;
        });

        public void Pick(string field, string value) => Touch(() =>
        {
            var picker = (Picker)Field("picker", field);
            var index = picker.Items.IndexOf(value);
            if (index < 0)
                throw new InvalidOperationException($"'{value}' is not among {string.Join(", ", picker.Items)}.");
            picker.SelectedIndex = index;
        });

        public void Flip(string field) => Touch(() =>
        {
            var toggle = (Switch)Field("switch", field);
            toggle.IsToggled = !toggle.IsToggled;
        });

        public void SetDate(string field, DateTime date) => Touch(() => ((DatePicker)Field("date", field)).Date = date);

        /// <summary>Answers the open system prompt, else the newest dialog, by the text of one of its buttons.</summary>
        public void Answer(string choice)
        {
            var prompt = AndroidSystem.Current.Prompts.LastOrDefault();
            if (prompt != null)
                prompt.Answer(choice);
            else
            {
                var dialog = platform.Dialogs.LastOrDefault() ?? throw new InvalidOperationException("No dialog is open.");
                if (choice != dialog.Accept && choice != dialog.Cancel)
                    throw new InvalidOperationException($"The dialog has no button '{choice}'.");
                platform.Dialogs.Remove(dialog);
                dialog.SetResult(choice == dialog.Accept && dialog.Accept != null);
            }
            Looper.Pump();
        }

        public void Back() => Touch(() => AndroidSystem.Current.TopActivity?.OnBackPressed());

        /// <summary>Runs one touch written as a line: tap X, row X, action ROW|ACTION, type FIELD=TEXT, pick FIELD=VALUE, flip FIELD, date FIELD=yyyy-MM-dd, answer X, menu, back.</summary>
        public void Run(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1);
            // Both helpers split at the first separator, so "type Name=a=b" gives the field Name
            // and the text "a=b". When the separator is missing, Substring receives -1 and throws
            // ArgumentOutOfRangeException.
            string Left(char separator) => rest.Substring(0, rest.IndexOf(separator));
            string Right(char separator) => rest.Substring(rest.IndexOf(separator) + 1);
            switch (verb)
            {
                case "tap": Tap(rest); break;
                case "row": TapRow(rest); break;
                case "action": RowAction(Left('|'), Right('|')); break;
                case "type": Type(Left('='), Right('=')); break;
                case "pick": Pick(Left('='), Right('=')); break;
                case "flip": Flip(rest); break;
                case "date": SetDate(Left('='), DateTime.ParseExact(Right('='), "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                case "answer": Answer(rest); break;
                case "menu": OpenMenu(); break;
                case "back": Back(); break;
                default: throw new InvalidOperationException($"Unknown touch '{line}'.");
            }
        }
    }
}
