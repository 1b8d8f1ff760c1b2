// The phone stand-in: a console program that does the Android host's part and no more. It starts
// the portal stand-in, launches a head's MainActivity through the Android stand-in, prints the
// screen as text and takes what the user types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Acr.UserDialogs;
using Android.Gms.Maps;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;

namespace SytaTia.Phone
{
    /// <summary>The shown screen as lines of text, and the user's actions on it.</summary>
    public class Screen
    {
        readonly List<string> lines = new List<string>();
        readonly List<(string Text, Action Tap)> tappables = new List<(string, Action)>();
        /// <summary>The fields the user types into, toggles or picks in, numbered from 1.</summary>
        readonly List<Element> fields = new List<Element>();
        /// <summary>How often each tappable text stands on the screen so far: a repeat gets its number.</summary>
        readonly Dictionary<string, int> repeats = new Dictionary<string, int>();
        /// <summary>The shown list that the user can pull down to refresh.</summary>
        ListView refreshable;

        static Page Top
        {
            get
            {
                var main = Application.Current.MainPage;
                var modal = main.Navigation.ModalStack.LastOrDefault();
                if (modal != null)
                {
                    return modal;
                }
                var detail = (main as MasterDetailPage)?.Detail ?? main;
                return detail is NavigationPage nav ? nav.CurrentPage : detail;
            }
        }

        public Screen()
        {
            var page = Top;
            lines.Add("== " + page.Title + " (" + page.GetType().Name + ")");
            if (page is TabbedPage tabs)
            {
                lines.Add(string.Join(" ", tabs.Children.Select(t => "(tab) " + t.Title)));
            }
            foreach (var item in page.ToolbarItems)
            {
                Tappable("(toolbar) " + item.Text, () => ((IMenuItemController)item).Activate());
            }
            Walk(page);
            if (Application.Current.MainPage is MasterDetailPage master && master.Master.BindingContext is SytaTia.XForms.ViewModels.MenuViewModel menu)
            {
                foreach (var entry in menu.MenuItems)
                {
                    tappables.Add(("menu " + entry.Title, () => menu.ItemSelectedCommand.Execute(entry)));
                }
            }
            if (UserDialogs.Pending is Dialog dialog)
            {
                lines.Add($"!! {dialog.Title}: {dialog.Message} [{dialog.OkText}]" + (dialog.CancelText == null ? "" : $" [{dialog.CancelText}]"));
            }
            if (Platform.Alert is AlertArguments alert)
            {
                lines.Add($"!! {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]" + (alert.Accept == null ? "" : $" [{alert.Cancel}]"));
            }
        }

        public override string ToString() => string.Join(Environment.NewLine, lines);

        public string Menu => string.Join(Environment.NewLine, tappables.Where(t => t.Text.StartsWith("menu ")).Select(t => t.Text));

        void Tappable(string text, Action tap)
        {
            var count = repeats[text] = repeats.TryGetValue(text, out var seen) ? seen + 1 : 1;
            if (count > 1)
            {
                text += " #" + count;
            }
            lines.Add("[" + text + "]");
            tappables.Add((text, tap));
        }

        void Field(Element field, string text)
        {
            fields.Add(field);
            lines.Add($"<{fields.Count}> {text}");
        }

        static string LabelText(Label label)
            => (Platform.GetRenderer(label) as LabelRenderer)?.Control?.Text ?? label.Text ?? string.Join("", label.FormattedText?.Spans.Select(s => s.Text) ?? new string[0]);

        void Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        if (tap != null) Tappable(text, () => tap.SendTapped(label)); else lines.Add(text);
                    }
                    return;
                case Button button:
                    Tappable(button.Text, button.SendClicked);
                    return;
                case Entry entry:
                    Field(entry, "Eingabe: " + entry.Text);
                    return;
                case Editor editor:
                    Field(editor, "Text: " + editor.Text);
                    return;
                case SearchBar search:
                    Field(search, "Suche: " + search.Text);
                    return;
                case Switch toggle:
                    Field(toggle, "Schalter: " + (toggle.IsToggled ? "an" : "aus"));
                    return;
                case Picker picker:
                    Field(picker, $"Auswahl {picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")} ({string.Join(", ", picker.Items)})");
                    return;
                case DatePicker date:
                    Field(date, "Datum: " + date.Date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture));
                    return;
                case TimePicker time:
                    Field(time, "Uhrzeit: " + time.Time.ToString(@"hh\:mm"));
                    return;
                case Slider slider:
                    Field(slider, "Regler: " + slider.Value.ToString(CultureInfo.InvariantCulture));
                    return;
                case ListView list:
                    WalkList(list);
                    return;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        lines.Add("-- " + section.Title);
                        foreach (var cell in section)
                        {
                            WalkCell(cell, () => typeof(Cell).GetMethod("OnTapped", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, null));
                        }
                    }
                    return;
                case Xamarin.Forms.Maps.Map map:
                    WalkMap(map);
                    return;
                case WebView web:
                    var shown = web.Source is UrlWebViewSource url ? "(Web) " + url.Url
                        : WebUtility.HtmlDecode(Regex.Replace(Regex.Replace((web.Source as HtmlWebViewSource)?.Html ?? "", "<[^>]*>", " "), @"\s+", " ")).Trim();
                    if (shown.Length > 0) lines.Add(shown);
                    return;
                case FFImageLoading.Forms.CachedImage image when tap != null:
                    Tappable("Bild", () => tap.SendTapped(image));
                    return;
            }
            if (tap != null && element is View tapped)
            {
                var text = string.Join(" ", tapped.LogicalChildren.SelectMany(DeepLabels));
                if (string.IsNullOrWhiteSpace(text))
                {
                    // An icon button: its icon names it.
                    text = string.Join(" ", tapped.LogicalChildren.OfType<Plugin.Iconize.IconImage>().Select(i => i.Icon));
                }
                if (!string.IsNullOrWhiteSpace(text))
                {
                    Tappable(text, () => tap.SendTapped(tapped));
                    return;
                }
            }
            foreach (var child in element.LogicalChildren.ToList())
            {
                Walk(child);
            }
        }

        static IEnumerable<string> DeepLabels(Element element)
            => element is Label label ? new[] { LabelText(label) } : element.LogicalChildren.SelectMany(DeepLabels);

        void WalkList(ListView list)
        {
            if (list.IsPullToRefreshEnabled && list.RefreshCommand != null)
            {
                refreshable = list;
            }
            if (list.Header is Element header)
            {
                Walk(header);
            }
            var items = (ITemplatedItemsList<Cell>)list.TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < items.Count; g++)
                {
                    var group = items.GetGroup(g);
                    WalkCell(group.HeaderContent, null);
                    for (var i = 0; i < group.Count; i++)
                    {
                        var (groupIndex, index, cell) = (g, i, group[i]);
                        WalkCell(cell, () => list.NotifyRowTapped(groupIndex, index, cell));
                    }
                }
                return;
            }
            for (var i = 0; i < items.Count; i++)
            {
                var (index, cell) = (i, items[i]);
                list.SendCellAppearing(cell);
                WalkCell(cell, () => list.NotifyRowTapped(index, cell));
            }
        }

        void WalkCell(Cell cell, Action tap)
        {
            string text;
            switch (cell)
            {
                case SwitchCell switchCell:
                    Field(switchCell, $"{switchCell.Text}: {(switchCell.On ? "an" : "aus")}");
                    return;
                case EntryCell entryCell:
                    Field(entryCell, $"{entryCell.Label ?? entryCell.Placeholder}: {entryCell.Text}");
                    return;
                case TextCell textCell:
                    text = string.Join(" · ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrWhiteSpace(t)));
                    if (textCell.Command != null) tap = () => textCell.Command.Execute(textCell.CommandParameter);
                    break;
                case ViewCell viewCell:
                    var headerTap = viewCell.View.GestureRecognizers.Concat(viewCell.View.LogicalChildren.OfType<View>().SelectMany(v => v.GestureRecognizers)).OfType<TapGestureRecognizer>().FirstOrDefault();
                    text = string.Join(" · ", DeepLabels(viewCell.View).Where(t => !string.IsNullOrWhiteSpace(t)));
                    if (tap == null && headerTap != null) tap = () => headerTap.SendTapped(viewCell.View);
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        Walk(viewCell.View);
                        return;
                    }
                    break;
                default:
                    return;
            }
            if (tap == null) lines.Add("  " + text); else Tappable(text, tap);
        }


        void WalkMap(Xamarin.Forms.Maps.Map map)
        {
            var googleMap = ((Platform.GetRenderer(map) as Xamarin.Forms.Maps.Android.MapRenderer)?.Control)?.Map;
            if (googleMap == null)
            {
                lines.Add("(Karte)");
                return;
            }
            if (googleMap.CameraCenter != null)
            {
                lines.Add(FormattableString.Invariant($"(Karte um {googleMap.CameraCenter.Latitude:0.####},{googleMap.CameraCenter.Longitude:0.####}, {googleMap.CameraRadius / 1000:0.#} km)"));
            }
            foreach (var marker in googleMap.Markers)
            {
                var icon = string.Join(" ", marker.Icon?.Bitmap?.Drawn.Where(d => d.StartsWith("text ")).Select(d => d.Split(' ')[1]) ?? new string[0]);
                Tappable($"marker {icon} {marker.Title} · {marker.Snippet}", () => googleMap.ClickInfoWindow(marker));
            }
        }

        public bool Tap(string text)
        {
            var match = tappables.FirstOrDefault(t => string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase))
                .Tap ?? tappables.FirstOrDefault(t => t.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).Tap;
            match?.Invoke();
            return match != null;
        }

        /// <summary>Pulls the shown list down: the list refreshes as on the device.</summary>
        public bool Refresh()
        {
            ((IListViewController)refreshable)?.SendRefreshing();
            return refreshable != null;
        }

        public bool Type(int field, string text)
        {
            switch (fields.ElementAtOrDefault(field - 1))
            {
                case EntryCell entry:
                    entry.Text = text;
                    return true;
                case InputView input:
                    input.Text = text;
                    if (input is SearchBar search) search.OnSearchButtonPressed();
                    return true;
                case Slider slider:
                    slider.Value = double.Parse(text, CultureInfo.InvariantCulture);
                    return true;
                case DatePicker date:
                    date.Date = DateTime.ParseExact(text, "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    return true;
                case TimePicker time:
                    time.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                    return true;
                default:
                    return false;
            }
        }

        public bool Toggle(int field)
        {
            switch (fields.ElementAtOrDefault(field - 1))
            {
                case SwitchCell cell:
                    cell.On = !cell.On;
                    return true;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return true;
                default:
                    return false;
            }
        }

        public bool Pick(int field, string value)
        {
            if (!(fields.ElementAtOrDefault(field - 1) is Picker picker))
            {
                return false;
            }
            var index = picker.Items.ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
            picker.SelectedIndex = index;
            return index >= 0;
        }

        public static bool Answer(bool ok)
        {
            if (UserDialogs.Pending is Dialog dialog)
            {
                dialog.Answer(ok);
                return true;
            }
            if (Platform.Alert is AlertArguments alert)
            {
                Platform.Alert = null;
                alert.SetResult(ok);
                return true;
            }
            return false;
        }

        public static void Back()
        {
            var top = Top;
            if (top.SendBackButtonPressed())
            {
                return;
            }
            // When no page handles back and nothing can be popped, nothing happens, whereas on
            // Android back at the root page leaves the activity.
            var main = Application.Current.MainPage;
            if (main.Navigation.ModalStack.Count > 0)
            {
                main.Navigation.PopModalAsync();
            }
            else if ((main as MasterDetailPage)?.Detail is NavigationPage nav && nav.StackDepth > 1)
            {
                nav.PopAsync();
            }
        }

        public static bool Scan(string text)
        {
            if (Top is ZXing.Net.Mobile.Forms.ZXingScannerPage scanner)
            {
                scanner.Scan(text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Waits until the app has nothing under way (loads done, a dialog shown or answered) and the
        /// screen has stayed the same for half a second, at most ten seconds.
        /// </summary>
        public static Screen Settled()
        {
            var last = "";
            for (int i = 0, same = 0; i < 100 && same < 5; i++)
            {
                Thread.Sleep(100);
                var now = new Screen().ToString();
                same = now == last && !Work.Underway ? same + 1 : 0;
                last = now;
            }
            return new Screen();
        }
    }

    /// <summary>
    /// What the app has under way: portal calls not yet answered, and work on the thread pool
    /// (where awaited loads, navigation and a dialog's answer go on).
    /// </summary>
    public sealed class Work : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int requests;

        public static void Watch() => DiagnosticListener.AllListeners.Subscribe(new Work());

        public static bool Underway
        {
            get
            {
                ThreadPool.GetAvailableThreads(out var free, out _);
                ThreadPool.GetMaxThreads(out var max, out _);
                return Volatile.Read(ref requests) > 0 || free < max || ThreadPool.PendingWorkItemCount > 0;
            }
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this);
            }
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref requests);
            else if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref requests);
        }

        public void OnCompleted() { }

        public void OnError(Exception error) { }
    }

    public static class Program
    {
        const string Help = "show | menu | tap TEXT | type N TEXT | toggle N | pick N VALUE | refresh | yes | no | back | scan TEXT | position LAT LNG | token TEXT | push KEY=VALUE... | quit";

        public static int Main(string[] args)
        {
            var head = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "SyriVan";
            string Option(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
            var data = Option("--data") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sytatia", head);
            // The head's private folder (where .NET puts the personal folder) and settings file.
            Directory.CreateDirectory(Path.Combine(data, "Documents"));
            Environment.SetEnvironmentVariable("HOME", data);
            Environment.SetEnvironmentVariable("SYTATIA_SETTINGS", Path.Combine(data, "settings.json"));
            if (Environment.GetEnvironmentVariable("SYTATIA_API") == null)
            {
                var url = Option("--portal") ?? "http://127.0.0.1:5080";
                SytaTia.Portal.PortalServer.Start(url, Path.Combine(AppContext.BaseDirectory, "portal.json"));
                Environment.SetEnvironmentVariable("SYTATIA_API", url);
            }
            Xamarin.Essentials.Geolocation.Current = new Xamarin.Essentials.Location(51.3320, 6.5610);
            // A German phone.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("de-DE");

            // The app's thread has a synchronization context, as Android's UI thread has.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            // The plain SynchronizationContext set above posts to the thread pool rather than back
            // to this thread, so code after an await runs on pool threads, which Work counts as
            // work under way.
            Work.Watch();
            var assembly = Assembly.Load("SytaTia.XForms.Droid." + head);
            var intent = new Android.Content.Intent();
            if (Option("--link") is string link)
            {
                intent.PutExtra("link", link);
            }
            Android.App.Activity.Launch(Android.App.Activity.MainLauncher(assembly), intent);
            Console.WriteLine(Screen.Settled());
            Console.WriteLine(Help);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2);
                var rest = words.Length > 1 ? words[1] : "";
                var screen = new Screen();
                int Number() => int.TryParse(rest.Split(' ')[0], out var n) ? n : 0;
                string After() => rest.Contains(' ') ? rest.Substring(rest.IndexOf(' ') + 1) : "";
                var done = true;
                switch (words[0])
                {
                    case "show": break;
                    case "menu": Console.WriteLine(screen.Menu); continue;
                    case "tap": done = screen.Tap(rest) || screen.Tap("menu " + rest); break;
                    case "type": done = screen.Type(Number(), After()); break;
                    case "toggle": done = screen.Toggle(Number()); break;
                    case "pick": done = screen.Pick(Number(), After()); break;
                    case "refresh": done = screen.Refresh(); break;
                    case "yes": case "ok": done = Screen.Answer(true); break;
                    case "no": case "cancel": done = Screen.Answer(false); break;
                    case "back": Screen.Back(); break;
                    case "scan": done = Screen.Scan(rest); break;
                    case "position":
                        var at = rest.Split(' ').Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                        Xamarin.Essentials.Geolocation.Current = new Xamarin.Essentials.Location(at[0], at[1]);
                        break;
                    case "token": Firebase.Iid.FirebaseInstanceId.Deliver(assembly, rest); break;
                    case "push":
                        // A value runs to the next KEY=, the last one to the end of the line.
                        Firebase.Messaging.FirebaseMessaging.Deliver(assembly, Regex.Matches(rest, @"([^\s=]+)=(.*?)(?=\s+[^\s=]+=|$)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value));
                        break;
                    case "quit": case "exit": return 0;
                    default: Console.WriteLine(Help); continue;
                }
                Console.WriteLine(done ? Screen.Settled().ToString() : "?? nothing like that on the screen");
            }
            return 0;
        }
    }
}
