// Stand-in for the phone's display: the screen as text (title, labels, fields, buttons, check boxes, list items, dialogs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public static class Screen
    {
        // Lines for views the stand-in libraries add (e.g. a map and its pins): the first describes the element, the rest go under it.
        public static readonly List<Func<Element, IEnumerable<string>>> Custom = new List<Func<Element, IEnumerable<string>>>();
        static readonly ConditionalWeakTable<ItemsView, Realized> RealizedItems = new ConditionalWeakTable<ItemsView, Realized>();
        static Application _glyphsApp;
        static Dictionary<char, string> _glyphs;

        sealed class Realized
        {
            public List<object> Items;
            public DataTemplate Template;
            public List<View> Views;
        }

        public static string Dump()
        {
            var page = Host.CurrentPage();
            var sb = new StringBuilder();
            sb.AppendLine($"== {(string.IsNullOrEmpty(page?.Title) ? page?.GetType().Name ?? "no page" : page.Title)} ==");
            var all = Visible().ToList();
            var captions = new HashSet<Element>(all.Select(x => x.e).OfType<View>().Where(v => v is InputView || v is CheckBox || v is Switch || v is DatePicker).Select(Caption).Where(c => c != null));
            for (int i = 0; i < all.Count; i++)
            {
                var (e, item) = all[i];
                if (item != null)
                {
                    var parts = new List<string>();
                    for (; i < all.Count && all[i].item == item; i++)
                        if (!captions.Contains(all[i].e) && Line(all[i].e, false) is string part)
                            parts.Add(part);
                    i--;
                    sb.AppendLine("    - " + string.Join(" | ", parts));
                    continue;
                }
                var custom = Custom.Select(f => f(e)).FirstOrDefault(lines => lines != null);
                if (custom != null)
                {
                    var first = true;
                    foreach (var line in custom)
                    {
                        sb.AppendLine((first ? "  " : "    ") + line);
                        first = false;
                    }
                }
                else if (!captions.Contains(e) && Line(e, true) is string line)
                    sb.AppendLine("  " + line);
            }
            var dialog = Host.TopDialog();
            if (dialog != null)
                sb.AppendLine($"-- dialog: {dialog.Title}{(string.IsNullOrEmpty(dialog.Message) ? "" : ": " + dialog.Message)} {string.Join(" ", dialog.Buttons.Select(b => $"[{b}]"))}".TrimEnd());
            return sb.ToString();
        }

        static string Line(Element e, bool markTaps)
        {
            switch (e)
            {
                case Label l:
                    var text = Text(l);
                    return text == "" ? null : text + (markTaps && Commands.Reactor(l) != null ? " (tap)" : "");
                case Button b:
                    return $"<{Text(b)}>" + (b.IsEnabled ? "" : " (disabled)");
                case ToolbarItem t:
                    return $"<{t.Text}>";
                case Entry en:
                    return $"[{Field(en)}: {(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}]";
                case InputView input:
                    return $"[{Field(input)}: {input.Text}]";
                case DatePicker dp:
                    return $"[{Field(dp)}: {dp.Date:yyyy-MM-dd}]";
                case Picker pk:
                    return $"[{pk.Title}: {pk.SelectedItem}]";
                case CheckBox cb:
                    return $"[{(cb.IsChecked ? "x" : " ")}] {Text(Caption(cb))}".TrimEnd();
                case Switch sw:
                    return $"[{(sw.IsToggled ? "on" : "off")}] {Text(Caption(sw))}".TrimEnd();
                case ActivityIndicator ai when ai.IsRunning:
                    return "(busy)";
                case WebView web when web.Source is UrlWebViewSource url:
                    return $"(web) {url.Url}";
                case WebView web when web.Source is HtmlWebViewSource html:
                    var page = string.Join(" ", WebUtility.HtmlDecode(Regex.Replace(html.Html ?? "", "<[^>]+>", " ")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                    return "(web) " + (page.Length > 300 ? page.Substring(0, 300) + "..." : page);
                case TextCell tc:
                    return string.IsNullOrEmpty(tc.Detail) ? tc.Text : tc.Text + " | " + tc.Detail;
                case BoxView box when box.WidthRequest > 2 && box.HeightRequest > 2 && box.BackgroundColor.A > 0:
                    return $"(box {ColorName(box.BackgroundColor)})";
                case View v when ImageText(v) is string image:
                    return image + (markTaps ? " (tap)" : "");
            }
            return null;
        }

        // A coloured shape (not a line): its colour's name, e.g. "Green", else its hex code.
        static string ColorName(Color c) => typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(Color) && (Color)f.GetValue(null) == c).Select(f => f.Name).FirstOrDefault() ?? c.ToHex();

        // An image that reacts to a tap, by its file name, e.g. "(image logo.png)"; null for any other view.
        public static string ImageText(View v)
        {
            if (!v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                return null;
            var source = v is Xamarin.Forms.Image i ? i.Source : v is FFImageLoading.Forms.CachedImage ci ? ci.Source : null;
            var name = source is FileImageSource f ? f.File : source is UriImageSource u ? u.Uri.ToString()
                : source is FFImageLoading.Forms.EmbeddedResourceImageSource r ? r.Uri.OriginalString : null;
            if (name == null)
                return null;
            var extension = System.IO.Path.GetExtension(name);
            name = name.Substring(0, name.Length - extension.Length);
            return "(image " + name.Substring(name.LastIndexOfAny(new[] { '.', '/' }) + 1) + extension + ")";
        }

        // What an element shows, with icon-font glyphs named after their resource key, e.g. "{Close}".
        public static string Text(Element e)
        {
            string text = e is Label l ? l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text
                : e is Span span ? span.Text : e is Button b ? b.Text : e is ToolbarItem t ? t.Text : null;
            if (string.IsNullOrEmpty(text))
                return "";
            var glyphs = Glyphs();
            var sb = new StringBuilder();
            foreach (var c in text)
                sb.Append(c >= '\uE000' && c <= '\uF8FF' ? "{" + (glyphs.TryGetValue(c, out var key) ? key : ((int)c).ToString("x")) + "}" : c == '\n' || c == '\r' ? " " : c.ToString());
            return string.Join(" ", sb.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }

        static Dictionary<char, string> Glyphs()
        {
            var app = Application.Current;
            if (_glyphsApp == app && _glyphs != null)
                return _glyphs;
            _glyphsApp = app;
            _glyphs = new Dictionary<char, string>();
            void Scan(ResourceDictionary rd)
            {
                foreach (var kv in rd)
                    if (kv.Value is string s && s.Length == 1 && s[0] >= '\uE000' && s[0] <= '\uF8FF')
                        _glyphs.TryAdd(s[0], kv.Key);
                foreach (var merged in rd.MergedDictionaries)
                    Scan(merged);
            }
            if (app?.Resources != null)
                Scan(app.Resources);
            return _glyphs;
        }

        // The name of a field: its placeholder, else the text of the label beside it.
        public static string Field(View v)
        {
            var placeholder = (v as InputView)?.Placeholder;
            return string.IsNullOrEmpty(placeholder) ? Text(Caption(v)) : placeholder;
        }

        // The label that names a control: the nearest text label before (for a check box or switch: after) it or one of its holders.
        public static Label Caption(View control)
        {
            bool after = control is CheckBox || control is Switch;
            Element child = control;
            for (int up = 0; up < 4 && child.Parent is View parent && !(child is Cell); up++, child = parent)
            {
                if (!(parent is Layout<View> layout))
                    continue;
                int i = layout.Children.IndexOf((View)child);
                foreach (var j in after ? new[] { i + 1, i - 1 } : new[] { i - 1, i + 1 })
                    if (j >= 0 && j < layout.Children.Count && layout.Children[j] is Label label && label.IsVisible && Text(label) != "" && !Text(label).StartsWith("{"))
                        return label;
            }
            return null;
        }

        // Everything on screen in reading order; `item` is the list item (cell or item view) an element belongs to, else null.
        public static IEnumerable<(Element e, Element item)> Visible(bool withHidden = false) => Walk(Host.CurrentPage(), null, withHidden);

        static IEnumerable<(Element e, Element item)> Walk(Element e, Element item, bool withHidden)
        {
            if (e == null || (!withHidden && e is VisualElement ve && (!ve.IsVisible || ve.Opacity <= 0)))
                yield break;
            yield return (e, item);
            IEnumerable<Element> children = ((IElementController)e).LogicalChildren;
            if (e is Page page)
            {
                if (page.Parent is NavigationPage && NavigationPage.GetHasNavigationBar(page))
                    foreach (var x in Walk(NavigationPage.GetTitleView(page), item, withHidden))
                        yield return x;
                foreach (var t in page.ToolbarItems)
                    yield return (t, item);
                if (page is IPageContainer<Page> container)
                    children = new[] { container.CurrentPage };
            }
            if (e is ListView lv)
            {
                var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                    foreach (var x in Walk(cells[i], cells[i], withHidden))
                        yield return x;
                yield break;
            }
            if (e is ViewCell vc)
                children = new[] { vc.View };
            if (e is ItemsView iv)
            {
                foreach (var view in Items(iv))
                    foreach (var x in Walk(view, view, withHidden))
                        yield return x;
                yield break;
            }
            if (e is Grid grid && !withHidden)
                children = Uncovered(grid, children.ToList());
            foreach (var child in children.ToList())
                foreach (var x in Walk(child, item, withHidden))
                    yield return x;
        }

        // A grid's children without those drawn under a later one that covers the whole grid with an opaque background.
        static IEnumerable<Element> Uncovered(Grid grid, List<Element> children)
        {
            for (int i = children.Count - 1; i > 0; i--)
                if (children[i] is View v && Grid.GetRow(v) == 0 && Grid.GetColumn(v) == 0 && Grid.GetRowSpan(v) >= grid.RowDefinitions.Count
                    && Grid.GetColumnSpan(v) >= grid.ColumnDefinitions.Count && Opaque(v))
                    return children.Skip(i);
            return children;
        }

        // Whether a view fills its place with an opaque background, its own or that of a child filling it.
        static bool Opaque(View v) => v.IsVisible && v.Opacity >= 1 && v.HorizontalOptions.Alignment == LayoutAlignment.Fill
            && v.VerticalOptions.Alignment == LayoutAlignment.Fill && (v.BackgroundColor.A >= 1 || ((IElementController)v).LogicalChildren.OfType<View>().Any(Opaque));

        // Do what a CollectionView/CarouselView renderer does: one view per item from ItemTemplate (made again when the items change).
        public static IReadOnlyList<View> Items(ItemsView view)
        {
            // Every item gets its view built at once, and the views are kept until the items or
            // the template change, whereas the Android renderer builds views only for the items
            // scrolled into sight and recycles them as the list scrolls.
            var items = (view.ItemsSource ?? new object[0]).Cast<object>().ToList();
            if (RealizedItems.TryGetValue(view, out var r) && r.Template == view.ItemTemplate && r.Items.SequenceEqual(items, ReferenceEqualityComparer.Instance))
                return r.Views;
            foreach (var old in view.LogicalChildren.OfType<View>().ToList())
                view.RemoveLogicalChild(old);
            var views = new List<View>();
            foreach (var item in items)
            {
                var template = view.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, view) : view.ItemTemplate;
                var content = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                content.BindingContext = item;
                view.AddLogicalChild(content);
                views.Add(content);
            }
            RealizedItems.AddOrUpdate(view, new Realized { Items = items, Template = view.ItemTemplate, Views = views });
            return views;
        }
    }
}
