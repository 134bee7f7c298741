// Stand-in for the user's finger on the phone: one command a line, acted out on the elements on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public static class Commands
    {
        // More commands (name -> act on the rest of the line, returning null or why it was refused).
        public static readonly Dictionary<string, Func<string, string>> Extra = new Dictionary<string, Func<string, string>>(StringComparer.OrdinalIgnoreCase);
        // Views whose native counterpart reacts to a tap by itself (returns what the tap does, or null).
        public static Func<Element, Action> NativeTap = e => null;

        // Runs one command on the loop; returns null when done, else why it was refused.
        public static string Run(string line)
        {
            line = line.Trim();
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if ((verb == "tap" || verb == "type" || verb == "check" || verb == "date" || verb == "pin") && Host.TopDialog() != null)
                return "a dialog is open: answer it first";
            switch (verb)
            {
                case "tap": return Tap(rest);
                case "type": return Type(rest);
                case "check": return Check(rest);
                case "date": return Date(rest);
                case "answer": return Answer(rest);
                case "back": return Back();
            }
            return Extra.TryGetValue(verb, out var act) ? act(rest) : $"unknown command \"{verb}\"";
        }

        // The best match for `wanted`: exact text (same case first), then one starting with it, then one containing it (case-insensitive).
        public static T Find<T>(IEnumerable<T> items, Func<T, string> text, string wanted)
        {
            string Plain(string s) => string.Join(" ", (s ?? "").Replace("{", "").Replace("}", "").Split(' ', StringSplitOptions.RemoveEmptyEntries));
            string Norm(string s) => Plain(s).ToLowerInvariant();
            foreach (var i in items)
                if (Plain(wanted) != "" && Plain(text(i)) == Plain(wanted))
                    return i;
            var w = Norm(wanted);
            var list = items.Select(i => (i, t: Norm(text(i)))).Where(x => x.t != "").ToList();
            foreach (var tier in new Func<string, bool>[] { t => t == w, t => t.StartsWith(w), t => t.Contains(w) })
                foreach (var x in list)
                    if (w != "" && tier(x.t))
                        return x.i;
            return default;
        }

        static string Tap(string text)
        {
            var targets = new List<(Element e, string text)>();
            foreach (var (e, _) in Screen.Visible())
            {
                if (e is Label l || e is Button || e is ToolbarItem)
                    targets.Add((e, Screen.Text(e)));
                if (e is Label label && label.FormattedText != null)
                    targets.AddRange(label.FormattedText.Spans.Select(s => ((Element)s, Screen.Text(s))));
                if (e is InputView || e is CheckBox || e is Switch)
                    targets.Add((e, e is InputView ? Screen.Field((View)e) : Screen.Text(Screen.Caption((View)e))));
                if (e is TextCell tc)
                    targets.Add((e, tc.Text));
            }
            // Something that reacts wins over a plain text showing the same words (a page title and its button, say).
            var target = Find(targets.Where(t => !(t.e is Label) || Reactor(t.e) != null), t => t.text, text).e ?? Find(targets, t => t.text, text).e;
            if (target == null)
                return $"nothing on screen shows \"{text}\"";
            if (target is Span span)
            {
                var taps = span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                var owner = span.Parent?.Parent as Label;
                if (taps.Count > 0)
                {
                    taps.ForEach(t => t.SendTapped(owner));
                    return null;
                }
                target = owner;
            }
            if (target is InputView input)
            {
                input.Focus();
                return null;
            }
            if (target is CheckBox || target is Switch)
                return Toggle((View)target);
            var reactor = Reactor(target);
            return reactor == null ? $"\"{text}\" does not react to a tap" : React(reactor);
        }

        // The element that handles a tap on `start`: itself or the first ancestor that reacts.
        public static Element Reactor(Element start)
        {
            for (var e = start; e != null && !(e is Page); e = e.Parent)
            {
                if (NativeTap(e) != null || e is IButtonController || e is ToolbarItem || e is CheckBox || e is Switch)
                    return e;
                if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.NumberOfTapsRequired == 1))
                    return e;
                if (CommandOf(e) != null || (e is Cell && e.Parent is ListView) || e.Parent is ItemsView)
                    return e;
            }
            return null;
        }

        static string React(Element e)
        {
            var native = NativeTap(e);
            if (native != null)
            {
                native();
                return null;
            }
            if (e is VisualElement ve && !ve.IsEnabled)
                return $"{e.GetType().Name} is disabled";
            if (e is IButtonController button)
                button.SendClicked();
            else if (e is ToolbarItem item)
                ((IMenuItemController)item).Activate();
            else if (e is CheckBox || e is Switch)
                return Toggle((View)e);
            else if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.NumberOfTapsRequired == 1))
                foreach (var tap in v.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired == 1).ToList())
                    tap.SendTapped(v);
            else if (CommandOf(e) is ICommand command)
            {
                var parameter = e.GetType().GetField("CommandParameterProperty", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) is BindableProperty p ? e.GetValue(p) : null;
                if (command.CanExecute(parameter))
                    command.Execute(parameter);
            }
            else if (e is Cell cell && cell.Parent is ListView list)
                list.NotifyRowTapped(((ITemplatedItemsView<Cell>)list).TemplatedItems.IndexOf(cell), cell);
            else if (e.Parent is SelectableItemsView items && items.SelectionMode != SelectionMode.None)
            {
                if (items.SelectionMode == SelectionMode.Single)
                    items.SelectedItem = e.BindingContext;
                else if (!items.SelectedItems.Remove(e.BindingContext))
                    items.SelectedItems.Add(e.BindingContext);
            }
            else
                return "the list item is not selectable";
            return null;
        }

        // A bindable Command property with a value (not a pull-to-refresh one).
        static ICommand CommandOf(Element e)
        {
            if (e is RefreshView)
                return null;
            var property = e.GetType().GetField("CommandProperty", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as BindableProperty;
            return property == null ? null : e.GetValue(property) as ICommand;
        }

        static string Toggle(View v)
        {
            if (!v.IsEnabled)
                return $"{v.GetType().Name} is disabled";
            if (v is CheckBox cb)
                cb.IsChecked = !cb.IsChecked;
            else if (v is Switch sw)
                sw.IsToggled = !sw.IsToggled;
            return null;
        }

        // `type FIELD TEXT`: FIELD may have spaces (or be quoted); the longest field name that matches wins.
        static string Type(string rest)
        {
            var fields = Screen.Visible().Select(x => x.e).OfType<InputView>().ToList();
            foreach (var (field, text) in Splits(rest))
            {
                var input = fields.FirstOrDefault(f => string.Equals(Screen.Field(f), field, StringComparison.OrdinalIgnoreCase));
                if (input != null)
                    return Enter(input, text);
            }
            foreach (var (field, text) in Splits(rest))
            {
                var input = Find(fields, f => Screen.Field(f), field);
                if (input != null)
                    return Enter(input, text);
            }
            return $"no field named like \"{rest}\"";
        }

        static string Enter(InputView input, string text)
        {
            if (!input.IsEnabled || input.IsReadOnly || input.InputTransparent)
                return $"the field \"{Screen.Field(input)}\" does not take text";
            input.Focus();
            input.Text = text;
            return null;
        }

        static IEnumerable<(string field, string text)> Splits(string rest)
        {
            if (rest.StartsWith("\""))
            {
                var end = rest.IndexOf('"', 1);
                if (end > 0)
                {
                    yield return (rest.Substring(1, end - 1), rest.Substring(end + 1).Trim().Trim('"'));
                    yield break;
                }
            }
            var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            for (int n = words.Length - 1; n >= 1; n--)
                yield return (string.Join(" ", words.Take(n)), string.Join(" ", words.Skip(n)));
        }

        static string Check(string text)
        {
            var boxes = Screen.Visible().Select(x => x.e).Where(e => e is CheckBox || e is Switch).Cast<View>().ToList();
            var box = Find(boxes, b => Screen.Text(Screen.Caption(b)), text);
            return box == null ? $"no check box labelled \"{text}\"" : Toggle(box);
        }

        static string Date(string rest)
        {
            var space = rest.LastIndexOf(' ');
            var field = space < 0 ? "" : rest.Substring(0, space).Trim().Trim('"');
            if (!DateTime.TryParseExact(rest.Substring(space + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return "the date must look like yyyy-mm-dd";
            var pickers = Screen.Visible(withHidden: true).Select(x => x.e).OfType<DatePicker>().ToList();
            var picker = Find(pickers, p => Screen.Field(p), field) ?? (pickers.Count == 1 ? pickers[0] : null);
            if (picker == null)
                return $"no date field \"{field}\"";
            if (date < picker.MinimumDate || date > picker.MaximumDate)
                return $"the date picker only offers {picker.MinimumDate:yyyy-MM-dd} to {picker.MaximumDate:yyyy-MM-dd}";
            picker.Date = date;
            picker.Unfocus();
            return null;
        }

        static string Answer(string text)
        {
            var dialog = Host.TopDialog();
            if (dialog == null)
                return "no dialog is open";
            var button = Find(dialog.Buttons, b => b, text) ?? text;
            if (!dialog.Answer(button))
                return $"the dialog has no button \"{text}\"";
            Host.Dialogs.Remove(dialog);
            return null;
        }

        // The phone's back button: a platform dialog is cancelled; else the top page may handle it; else it is popped.
        static string Back()
        {
            if (Host.Dialogs.Count > 0)
            {
                var dialog = Host.Dialogs.Last();
                dialog.Answer(dialog.Buttons.LastOrDefault());
                Host.Dialogs.Remove(dialog);
                return null;
            }
            var app = Application.Current;
            var modal = app?.MainPage?.Navigation.ModalStack.LastOrDefault();
            var top = modal ?? app?.MainPage;
            if (top == null || top.SendBackButtonPressed())
                return null;
            if (modal != null)
                app.MainPage.Navigation.PopModalAsync();
            else
                Console.WriteLine("[Phone] back on the first screen: the app goes to the background");
            return null;
        }
    }
}
