// The text screen that stands in for Android's renderer: it walks the page the user sees and writes
// it as lines (title, toolbar items, then each visible view in order, then the hamburger menu and
// any open alert), and keeps a list of what can be tapped, typed into, picked or toggled.
using System;
using System.Collections.Generic;
using System.Linq;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>Something on screen the user can act on, found by one of its names.</summary>
    sealed class Target
    {
        /// <summary>
        /// Every kind in use is one of "tap", "field", "picker", "switch" and "pad". Find and
        /// FindLeading compare it exactly, so a lookup only sees targets of the kind it asks for.
        /// </summary>
        public string Kind;
        /// <summary>
        /// Add cleans these names: it drops blank ones, trims them, cuts trailing colons and
        /// removes duplicates. A switch can gain a second name later, from the first non-blank
        /// label after it.
        /// </summary>
        public List<string> Names = new List<string>();
        public Element Element;
        /// <summary>
        /// Null for pads, pickers and switches, which get no action here.
        /// </summary>
        public Action Act;
    }

    /// <summary>
    /// lines, Targets and busy are only ever added to and never cleared. A second Render on the
    /// same instance appends to what the first one wrote, and so does Busy.
    /// </summary>
    sealed class Screen
    {
        readonly List<string> lines = new List<string>();
        /// <summary>
        /// Non-null only while Row renders a cell. Emit then collects texts here instead of in
        /// lines, so the whole cell becomes one line.
        /// </summary>
        List<string> row;
        /// <summary>
        /// Never reset. Every field, picker or switch rendered later takes the most recent label as
        /// a name, even across rows.
        /// </summary>
        string lastLabel;
        /// <summary>A switch is named by the label before it and the label after it.</summary>
        Target lastSwitch;
        /// <summary>
        /// Sticky: it becomes true at the first running ActivityIndicator and stays true.
        /// </summary>
        bool busy;

        /// <summary>
        /// Kept in render order. Find returns the first match, so a target higher on the page wins
        /// over a later one with the same name.
        /// </summary>
        public List<Target> Targets { get; } = new List<Target>();

        /// <summary>The pages shown, outer first: the top modal page (or the main page) down to the page inside its containers.</summary>
        public static List<Page> VisiblePages(Application app)
        {
            var pages = new List<Page>();
            // The walk starts at the top modal page if there is one, else at the main page.
            var page = app?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app?.MainPage;
            while (page != null)
            {
                pages.Add(page);
                // The walk descends through a FlyoutPage's Detail, a NavigationPage's CurrentPage
                // and a MultiPage's CurrentPage, and stops at any other page. For example, a
                // flyout whose detail is a navigation page showing a content page gives [flyout,
                // navigation, content].
                page = page is FlyoutPage flyout ? flyout.Detail
                    : page is NavigationPage navigation ? navigation.CurrentPage
                    : page is MultiPage<Page> multi ? multi.CurrentPage : null;
            }
            return pages;
        }

        /// <summary>Whether the page shows a running busy indicator.</summary>
        public bool Busy(Application app)
        {
            // Render runs only for its effect on busy. An exception is swallowed, so the result
            // reflects the indicators seen before the failure.
            try { Render(app, new object[0]); } catch (Exception) { }
            return busy;
        }

        public string Render(Application app, IEnumerable<object> dialogs)
        {
            var pages = VisiblePages(app);
            var page = pages.LastOrDefault();
            // With no page, only this marker comes back, and neither lines nor Targets change.
            if (page == null)
                return "---- (no page) ----";
            var modal = app.MainPage.Navigation.ModalStack.Count > 0 ? " (modal)" : "";
            // The innermost page's title is used unless it is null. In that case the last
            // non-empty title in the chain is used; an empty (non-null) title stays empty.
            lines.Add($"---- {page.Title ?? pages.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrEmpty(t))}{modal} ----");

            // Items come from every page in the chain, outer pages first.
            var toolbar = pages.SelectMany(p => p.ToolbarItems).ToList();
            if (toolbar.Count > 0)
            {
                foreach (var item in toolbar)
                    Add("tap", item, () => ((IMenuItemController)item).Activate(), Name(item));
                lines.Add("toolbar: " + string.Join(" ", toolbar.Select(i => $"[{Name(i)}]")));
            }

            // Only an innermost ContentPage has its content drawn. Any other page shows just its
            // title, toolbar and menu.
            if (page is ContentPage content)
                View(content.Content);

            // The flyout menu is drawn after the page content. Its targets therefore come later
            // and lose to same-named page targets in Find.
            var menu = pages.OfType<FlyoutPage>().LastOrDefault()?.Flyout as ContentPage;
            if (menu != null)
            {
                lines.Add($"menu ({menu.Title}):");
                View(menu.Content);
            }

            // Dialogs become text only and add no targets.
            foreach (var dialog in dialogs)
                lines.Add("! " + DialogText(dialog));
            return string.Join(Environment.NewLine, lines);
        }

        public static string DialogText(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments a: return $"alert: {a.Title}: {a.Message} " + Buttons(a.Accept, a.Cancel);
                // The sheet's buttons are listed first, then the destruction button, then cancel.
                // A null Buttons array counts as empty.
                case ActionSheetArguments s: return $"action sheet: {s.Title} " + Buttons((s.Buttons ?? new string[0]).Append(s.Destruction).Append(s.Cancel).ToArray());
                case PromptArguments p: return $"prompt: {p.Title}: {p.Message} (answer with the text) " + Buttons(p.Accept, p.Cancel);
                default: return dialog.ToString();
            }
        }

        /// <summary>
        /// Null buttons are left out, so ("OK", null) gives "[OK]".
        /// </summary>
        static string Buttons(params string[] buttons) => string.Join(" ", buttons.Where(b => b != null).Select(b => $"[{b}]"));

        /// <summary>
        /// An item with neither text nor a file icon gets null here. Add then drops it, so the
        /// target has no names and can never be found.
        /// </summary>
        static string Name(MenuItem item) => !string.IsNullOrEmpty(item.Text) ? item.Text : (item.IconImageSource as FileImageSource)?.File;

        static string Prefix(string name) => string.IsNullOrEmpty(name) ? "" : name + ": ";

        /// <summary>
        /// Null and empty texts are skipped, so a missing Detail or header leaves no blank line.
        /// </summary>
        void Emit(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (row != null)
                row.Add(text);
            else
                lines.Add(text);
        }

        Target Add(string kind, Element element, Action act, params string[] names)
        {
            var target = new Target { Kind = kind, Element = element, Act = act };
            // For example, " Email :" trims to "Email :", loses the colon to become "Email ", and
            // trims again to "Email". Distinct is case-sensitive.
            target.Names.AddRange(names.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim().TrimEnd(':').Trim()).Distinct());
            Targets.Add(target);
            return target;
        }

        void View(View view)
        {
            // A hidden view is skipped with all its children, including any tap gestures they
            // carry.
            if (view == null || !view.IsVisible)
                return;
            var output = row ?? lines;
            // This marks where this view's own output begins, so a tap gesture below can be named
            // by everything the view and its children emitted.
            var start = output.Count;
            // Disabled views are still added as targets; they are only marked in the text.
            var disabled = view.IsEnabled ? "" : " (disabled)";
            switch (view)
            {
                case SignaturePadView pad:
                    Emit($"[signature pad: {pad.Strokes.Count()} stroke(s)]");
                    Add("pad", pad, null, "signature");
                    // The pad returns early, so no tap gestures on it are checked.
                    return;
                case Label label:
                    lastLabel = label.FormattedText?.ToString() ?? label.Text;
                    Emit(lastLabel);
                    // A non-blank label becomes the second name of the switch just before it and
                    // closes that switch. Only the first such label after a switch counts.
                    if (!string.IsNullOrWhiteSpace(lastLabel))
                    {
                        lastSwitch?.Names.Add(lastLabel.Trim());
                        lastSwitch = null;
                    }
                    break;
                case Button button:
                    Emit($"[{button.Text}]{disabled}");
                    Add("tap", button, button.SendClicked, button.Text);
                    break;
                case ImageButton imageButton:
                    Emit($"[{(imageButton.Source as FileImageSource)?.File}]{disabled}");
                    Add("tap", imageButton, imageButton.SendClicked, (imageButton.Source as FileImageSource)?.File);
                    break;
                case SearchBar search:
                    Emit($"{Prefix(search.Placeholder)}[{search.Text}] (search){disabled}");
                    Add("field", search, search.OnSearchButtonPressed, search.Placeholder, lastLabel);
                    break;
                case Entry entry:
                    // A password shows one asterisk per character, and null text shows nothing
                    // between the brackets.
                    Emit($"{Prefix(entry.Placeholder)}[{(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]{disabled}");
                    Add("field", entry, entry.SendCompleted, entry.Placeholder, lastLabel);
                    break;
                case Editor editor:
                    Emit($"{Prefix(editor.Placeholder)}[{editor.Text}]{disabled}");
                    Add("field", editor, editor.SendCompleted, editor.Placeholder, lastLabel);
                    break;
                case Picker picker:
                    // With no selection (SelectedIndex -1) or an index outside Items, the brackets
                    // stay empty.
                    Emit($"{Prefix(picker.Title)}<{(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "")}>{disabled}");
                    Add("picker", picker, null, picker.Title, lastLabel);
                    break;
                case DatePicker date:
                    Emit($"<{date.Date.ToString(date.Format)}>{disabled}");
                    Add("picker", date, null, lastLabel);
                    break;
                case TimePicker time:
                    // Time is a TimeSpan, so it is added to today's date to format it with the
                    // picker's Format.
                    Emit($"<{DateTime.Today.Add(time.Time).ToString(time.Format)}>{disabled}");
                    Add("picker", time, null, lastLabel);
                    break;
                case Switch toggle:
                    Emit($"({(toggle.IsToggled ? "on" : "off")}){disabled}");
                    lastSwitch = Add("switch", toggle, null, lastLabel);
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) Emit("(busy)");
                    busy |= indicator.IsRunning;
                    break;
                case ProgressBar progress:
                    // P0 prints a whole percentage, so 0.5 shows as 50%; culture decides the
                    // spacing and sign.
                    Emit($"(progress {progress.Progress:P0})");
                    break;
                case WebView web:
                    // Only a URL source shows an address; any other source leaves it blank.
                    Emit($"(web page {(web.Source as UrlWebViewSource)?.Url})");
                    break;
                case ListView list:
                    List(list);
                    break;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        Emit(section.Title);
                        foreach (var cell in section)
                            Row(cell, () => ((ITableViewController)table).Model.RowSelected(cell));
                    }
                    break;
                case ScrollView scroll:
                    View(scroll.Content);
                    break;
                case ContentView contentView:
                    View(contentView.Content);
                    break;
                case Grid grid:
                    // Children are sorted by row and then column, so the text reads across and
                    // down whatever their order in Children. The sort is stable, so views in the
                    // same cell keep their order.
                    foreach (var child in grid.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn))
                        View(child);
                    break;
                case Layout layout:
                    // ScrollView, ContentView and Grid are handled above. Every other layout falls
                    // here and draws its View children in logical order.
                    foreach (var child in ((IElementController)layout).LogicalChildren.OfType<View>())
                        View(child);
                    break;
            }

            // The view's tap target is added after its children's targets, so a matching child is
            // found first.
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps.Count > 0)
            {
                // For example, a frame holding labels "Orders" and "3" is named "Orders 3".
                var text = string.Join(" ", output.Skip(start));
                // An image draws nothing above, so a tappable image with no text emits its file
                // name and is named by it.
                if (text.Length == 0 && view is Image image)
                    Emit(text = $"[{(image.Source as FileImageSource)?.File}]");
                Add("tap", view, () => taps.ForEach(t => t.SendTapped(view)), text);
            }
        }

        /// <summary>Rows are the list's own cells (its template, bound to each item), as a renderer gets them.</summary>
        void List(ListView list)
        {
            // A view header is drawn; a string header is emitted. Any other header object emits
            // nothing, because the cast gives null.
            if (list.Header is View header) View(header); else Emit(list.Header as string);
            // These are the cells built from ItemTemplate for each item, as a renderer gets them.
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    // Group headers carry a "# " prefix and get no tap.
                    Row(group.HeaderContent, null, "# ");
                    for (var i = 0; i < group.Count; i++)
                    {
                        // The indexes are copied because all iterations of a C# for loop share one
                        // variable. Without the copies, every closure would see the final values
                        // of g and i.
                        int gi = g, ii = i;
                        Row(group[i], () => list.NotifyRowTapped(gi, ii, group[ii]));
                    }
                }
            }
            else
            {
                for (var i = 0; i < items.Count; i++)
                {
                    int ii = i;
                    // ii is copied per iteration for the same reason as in the grouped case.
                    Row(items[i], () => list.NotifyRowTapped(ii, items[ii]));
                }
            }
            if (list.Footer is View footer) View(footer); else Emit(list.Footer as string);
        }

        /// <summary>One line per cell: the texts it shows, joined by " | "; its context actions follow in brackets.</summary>
        void Row(Cell cell, Action tap, string prefix = "- ")
        {
            if (cell == null)
                return;
            // The outer row is saved and restored below, so a cell nested inside another cell (a
            // ListView in a ViewCell) does not lose the outer row's texts.
            var outer = row;
            row = new List<string>();
            // Other cell kinds emit nothing here and show only the prefix.
            switch (cell)
            {
                case TextCell text:
                    Emit(text.Text);
                    Emit(text.Detail);
                    break;
                case ViewCell viewCell:
                    View(viewCell.View);
                    break;
            }
            var line = string.Join(" | ", row);
            row = outer;
            // The row's tap target is named by its whole line, for example "Milk | 2".
            if (tap != null)
                Add("tap", cell, tap, line);
            foreach (var action in cell.ContextActions)
                Add("tap", action, () => ((IMenuItemController)action).Activate(), $"{action.Text} {line}");
            var actions = cell.ContextActions.Count > 0 ? "  (hold: " + string.Join(" ", cell.ContextActions.Select(a => $"[{a.Text}]")) + ")" : "";
            // The row is restored first, so this line goes to the outer row or to lines.
            Emit(prefix + line + (cell.IsEnabled ? "" : " (disabled)") + actions);
        }

        /// <summary>The target of this kind named exactly so (ignoring case), else the first whose name starts with, else contains, the text.</summary>
        public Target Find(string kind, string text) =>
            Find(kind, (name, t) => string.Equals(name, t, StringComparison.OrdinalIgnoreCase), text)
            ?? Find(kind, (name, t) => name.StartsWith(t, StringComparison.OrdinalIgnoreCase), text)
            ?? Find(kind, (name, t) => name.IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0, text);

        /// <summary>
        /// Targets are searched in render order, and a target matches if any of its names does.
        /// </summary>
        Target Find(string kind, Func<string, string, bool> match, string text) =>
            Targets.FirstOrDefault(t => t.Kind == kind && t.Names.Any(n => match(n, text)));

        /// <summary>
        /// For "type/pick NAME REST": the target whose longest name starts the arguments, and the rest;
        /// else the first whose name starts with the most leading words of the arguments ("Price" for "Price (points)").
        /// </summary>
        public (Target target, string rest) FindLeading(string kind, string arguments)
        {
            // Only names equal to the whole arguments or followed by a space in them count. The
            // longest wins, so "Price total 5" picks "Price total" over "Price".
            var best = Targets.Where(t => t.Kind == kind)
                .SelectMany(t => t.Names.Select(n => (target: t, name: n)))
                .Where(x => arguments.Equals(x.name, StringComparison.OrdinalIgnoreCase) || arguments.StartsWith(x.name + " ", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(x => x.name.Length).FirstOrDefault();
            if (best.target != null)
                return (best.target, arguments.Substring(Math.Min(arguments.Length, best.name.Length + 1)));
            var words = arguments.Split(' ');
            // n starts one short of all the words, so at least one word is left as the rest. For
            // "Price 12" with the name "Price (points)", n=1 tries "Price", which matches, and the
            // rest is "12".
            for (var n = words.Length - 1; n > 0; n--)
            {
                var target = Find(kind, (name, t) => name.StartsWith(t, StringComparison.OrdinalIgnoreCase), string.Join(" ", words.Take(n)));
                if (target != null)
                    return (target, string.Join(" ", words.Skip(n)));
            }
            // A single word that matches no name exactly gives (null, null).
            return (null, null);
        }
    }
}
