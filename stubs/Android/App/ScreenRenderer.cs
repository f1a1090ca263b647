// Stands in for what the phone's screen shows: the text of the current page, one line per thing
// shown, with a number before each thing that can be tapped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Android.App
{
    internal sealed class Rendering
    {
        public Rendering(string text, IReadOnlyList<string> labels, IReadOnlyList<Action> taps, ListView pullable)
        {
            Text = text;
            Labels = labels;
            Taps = taps;
            Pullable = pullable;
        }

        public string Text { get; }

        public IReadOnlyList<string> Labels { get; }

        public IReadOnlyList<Action> Taps { get; }

        /// <summary>
        /// The first list shown whose pull to refresh is enabled, or null.
        /// </summary>
        public ListView Pullable { get; }
    }

    internal sealed class ScreenRenderer
    {
        private readonly StringBuilder _text = new StringBuilder();
        private readonly List<string> _labels = new List<string>();
        private readonly List<Action> _taps = new List<Action>();
        private ListView _pullable;

        public static Rendering Render(Page page, MultiPage<Page> tabs)
        {
            var renderer = new ScreenRenderer();
            if (page != null)
            {
                renderer.RenderPage(page, tabs);
            }
            return new Rendering(renderer._text.ToString(), renderer._labels, renderer._taps, renderer._pullable);
        }

        private void RenderPage(Page page, MultiPage<Page> tabs)
        {
            _text.AppendLine(string.IsNullOrEmpty(page.Title) ? "===" : "=== " + page.Title + " ===");
            if (tabs != null)
            {
                foreach (var tab in tabs.Children)
                {
                    Tappable("", (tab == tabs.CurrentPage ? "(tab*) " : "(tab) ") + tab.Title, () => tabs.CurrentPage = tab);
                }
            }
            // All toolbar items are listed inline here; on Android those with Order Secondary go
            // into the overflow menu instead.
            foreach (var item in page.ToolbarItems)
            {
                Tappable("", "(" + (item.Text ?? ImageText(item.IconImageSource)) + ")", () => ((IMenuItemController)item).Activate());
            }
            foreach (var child in Children(page))
            {
                Render(child, "");
            }
        }

        private void Render(Element element, string indent)
        {
            // An image with nothing to show has no size on a phone: nothing to see or tap.
            if ((element is VisualElement visual && !visual.IsVisible) || (element is Image image && image.Source == null))
            {
                return;
            }
            if (element is View view && Recognizers(view).Any())
            {
                var summary = Summary(view);
                Tappable(indent, summary.Length > 0 ? summary : "(tap)", view.IsEnabled ? () =>
                {
                    // Every tap recognizer fires on one tap here, whatever its
                    // NumberOfTapsRequired; in Xamarin.Forms a recognizer needing two taps fires
                    // only on a double tap.
                    foreach (var recognizer in Recognizers(view))
                    {
                        recognizer.SendTapped(view);
                    }
                } : null);
                foreach (var child in Children(view))
                {
                    RenderTappables(child, indent + "  ");
                }
                return;
            }
            switch (element)
            {
                case Label label:
                    Line(indent, LabelText(label));
                    return;
                case Button button:
                    Tappable(indent, "[" + button.Text + "]", button.IsEnabled ? () => ((IButtonController)button).SendClicked() : null);
                    return;
                case Image picture:
                    Line(indent, ImageText(picture.Source));
                    return;
                case Switch toggle:
                    Tappable(indent, toggle.IsToggled ? "(on)" : "(off)", toggle.IsEnabled ? () => toggle.IsToggled = !toggle.IsToggled : null);
                    return;
                case WebView web:
                    Line(indent, WebText(web.Source));
                    return;
                case ActivityIndicator busy:
                    Line(indent, busy.IsRunning ? "(loading)" : null);
                    return;
                case ListView list:
                    RenderList(list, indent);
                    return;
            }
            foreach (var child in Children(element))
            {
                Render(child, indent);
            }
        }

        /// <summary>
        /// Inside something tappable, shows only what can be tapped on its own.
        /// </summary>
        private void RenderTappables(Element element, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            if (IsTappable(element))
            {
                Render(element, indent);
                return;
            }
            foreach (var child in Children(element))
            {
                RenderTappables(child, indent);
            }
        }

        private void RenderList(ListView list, string indent)
        {
            var controller = (IListViewController)list;
            if (list.IsPullToRefreshEnabled && _pullable == null)
            {
                _pullable = list;
            }
            if (controller.HeaderElement != null)
            {
                Render(controller.HeaderElement, indent);
            }
            // Every row is written out here, as if the whole list fit on screen; a phone's
            // ListView shows only the rows in view.
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var groupIndex = 0; groupIndex < items.Count; groupIndex++)
                {
                    var group = items.GetGroup(groupIndex);
                    if (group.HeaderContent != null)
                    {
                        Line(indent, "-- " + CellText(group.HeaderContent) + " --");
                    }
                    for (var index = 0; index < group.Count; index++)
                    {
                        RenderRow(list, group[index], groupIndex, index, indent + "  ");
                    }
                }
            }
            else
            {
                for (var index = 0; index < items.Count; index++)
                {
                    RenderRow(list, items[index], 0, index, indent);
                }
            }
            if (controller.FooterElement != null)
            {
                Render(controller.FooterElement, indent);
            }
            if (list.IsRefreshing)
            {
                Line(indent, "(refreshing)");
            }
        }

        private void RenderRow(ListView list, Cell cell, int groupIndex, int index, string indent)
        {
            if (cell is ViewCell viewCell && viewCell.View != null && ContainsTappable(viewCell.View))
            {
                Render(viewCell.View, indent);
                return;
            }
            var text = CellText(cell);
            if (text.Length > 0)
            {
                Tappable(indent, text, list.IsEnabled && cell.IsEnabled ? () => list.NotifyRowTapped(groupIndex, index, cell) : null);
            }
        }

        private void Line(string indent, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            foreach (var line in text.Split('\n'))
            {
                if (line.Trim().Length > 0)
                {
                    _text.AppendLine(indent + line.Trim());
                }
            }
        }

        /// <summary>
        /// A numbered line; without an action (disabled) it shows unnumbered.
        /// </summary>
        private void Tappable(string indent, string text, Action tap)
        {
            var flat = Flatten(text);
            if (tap == null)
            {
                _text.AppendLine(indent + flat);
                return;
            }
            _labels.Add(flat);
            _taps.Add(tap);
            _text.AppendLine(indent + "[" + _taps.Count + "] " + flat);
        }

        private static string Summary(Element element)
        {
            var parts = new List<string>();
            Collect(element, parts, true);
            return string.Join(" · ", parts);
        }

        private static void Collect(Element element, List<string> parts, bool top)
        {
            if ((element is VisualElement visual && !visual.IsVisible) || (!top && IsTappable(element)))
            {
                return;
            }
            var text = element is Label label ? LabelText(label)
                : element is Image image ? ImageText(image.Source)
                : element is WebView web ? WebText(web.Source)
                : null;
            if (!string.IsNullOrWhiteSpace(text))
            {
                parts.Add(Flatten(text));
            }
            foreach (var child in Children(element))
            {
                Collect(child, parts, false);
            }
        }

        private static bool IsTappable(Element element)
        {
            return element is Button || element is Switch || element is ListView || (element is View view && Recognizers(view).Any());
        }

        private static bool ContainsTappable(Element element)
        {
            return IsTappable(element) || Children(element).Any(ContainsTappable);
        }

        private static IEnumerable<TapGestureRecognizer> Recognizers(View view)
        {
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
        }

        private static IEnumerable<Element> Children(Element element)
        {
            if (element is ListView)
            {
                return Enumerable.Empty<Element>();
            }
            var children = ((IElementController)element).LogicalChildren.ToList();
            if (element is Grid)
            {
                // Grid children are read row by row, then column by column; spans and sizes are
                // ignored, unlike the Grid layout on a phone.
                return children.OrderBy(child => Grid.GetRow(child)).ThenBy(child => Grid.GetColumn(child));
            }
            return children;
        }

        private static string CellText(Cell cell)
        {
            switch (cell)
            {
                case SwitchCell switchCell:
                    return Join(switchCell.Text, switchCell.On ? "(on)" : "(off)");
                case EntryCell entryCell:
                    return Join(entryCell.Label, entryCell.Text);
                case ImageCell imageCell:
                    return Join(ImageText(imageCell.ImageSource), imageCell.Text, imageCell.Detail);
                case TextCell textCell:
                    return Join(textCell.Text, textCell.Detail);
                case ViewCell viewCell:
                    return viewCell.View == null ? string.Empty : Summary(viewCell.View);
                default:
                    return string.Empty;
            }
        }

        private static string LabelText(Label label)
        {
            return label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
        }

        private static string ImageText(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return null;
                case FileImageSource file:
                    return "(image " + file.File + ")";
                case UriImageSource uri:
                    return "(image " + uri.Uri + ")";
                case FontImageSource font:
                    return "(icon " + font.Glyph + ")";
                default:
                    return "(image)";
            }
        }

        private static string WebText(WebViewSource source)
        {
            switch (source)
            {
                case UrlWebViewSource url:
                    return "(web " + url.Url + ")";
                case HtmlWebViewSource html:
                    // A WebView renders the HTML; here tags are stripped and entities decoded,
                    // with a line break in place of br and closing paragraph, div, list-item and
                    // heading tags.
                    var text = Regex.Replace(html.Html ?? string.Empty, "<br\\s*/?>|</p>|</div>|</li>|</h\\d>", "\n", RegexOptions.IgnoreCase);
                    return "(web page)\n" + WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
                default:
                    return null;
            }
        }

        private static string Join(params string[] parts)
        {
            return string.Join(" · ", parts.Where(part => !string.IsNullOrWhiteSpace(part)));
        }

        private static string Flatten(string text)
        {
            return Regex.Replace(text, "\\s+", " ").Trim();
        }
    }
}
