// host/: the short console program that does Android's part for BrinoRix.
// It creates MainApplication and MainActivity and calls their lifecycle as Android does (through the
// Android stand-in's Instrumentation), shows the current page as text (Screen) and takes a user's
// actions as lines of input, so a file of lines replays a session. Its thread is the app's main
// thread: Device.BeginInvokeOnMainThread, timers and await continuations run here between commands.
// The app keeps its database and settings under $HOME.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Runtime;
using SignaturePad.Forms;
using TorsaLin.Android;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public static class Program
    {
        const string Help = @"commands:
  tap <text>                 button, toolbar item, list row, menu item, cell, tappable text
  type <field> <text>        entry or search bar, by placeholder or the label before it;
                             a trailing "" enter"" then sends Completed (search: SearchButtonPressed)
  pick <picker> <item>       picker by title or the label before it
  toggle <switch>            switch by the label before it
  scan <data>                a scan from the USB scanner (MainActivity.OnBarcodeData); \n is a line break
  sign                       a stroke on the signature pad
  back                       Android's back button
  answer <button>            answers the open alert or action sheet (a prompt: the text, or its cancel button)
  wait <seconds>             lets the app run, showing the page whenever it changes
  show                       shows the page again
  quit                       pauses and stops the activity (the app sleeps) and ends
  # ...                      a comment";

        public static void Main() => Run(Console.In, Console.Out);

        /// <summary>Starts the app, runs the commands read from input and writes the screens to output; returns at quit or end of input.</summary>
        public static void Run(TextReader input, TextWriter output) => new Session(input, output, Help).Run();
    }

    sealed class Session : SynchronizationContext
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300), Settle = TimeSpan.FromSeconds(30);
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        readonly List<object> dialogs = new List<object>();
        readonly Instrumentation android = new Instrumentation();
        readonly TextReader input;
        readonly TextWriter output;
        readonly string help;
        List<Page> shown = new List<Page>();
        Screen screen = new Screen();
        string lastScreen;
        bool dirty;
        MainActivity activity;

        public Session(TextReader input, TextWriter output, string help)
        {
            this.input = input;
            this.output = output;
            this.help = help;
        }

        /// <summary>Await continuations of the app's main thread come back to the loop.</summary>
        public override void Post(SendOrPostCallback d, object state) => work.Add(() => d(state));

        public void Run()
        {
            var previousContext = Current;
            var previousMainThread = Forms.MainThread;
            SetSynchronizationContext(this);
            HttpWatch.Start();
            Forms.MainThread = action => work.Add(action);
            Forms.Dialog = dialog => { lock (dialogs) dialogs.Add(dialog); };
            try
            {
                // Android makes the app's data folder exist; SpecialFolder.Personal is $HOME/Documents here.
                Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
                var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                Do(() => android.CallApplicationOnCreate(application));
                activity = new MainActivity();
                Do(() => android.CallActivityOnCreate(activity, null));
                Do(() => android.CallActivityOnStart(activity));
                Do(() => android.CallActivityOnResume(activity));
                Pump(Settle, Quiet, false);
                Show(true);

                new Thread(() =>
                {
                    string line;
                    while ((line = input.ReadLine()) != null)
                        lines.Add(line);
                    lines.CompleteAdding();
                }) { IsBackground = true }.Start();

                string next;
                while ((next = NextLine()) != null)
                {
                    var line = next.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    Show(false);
                    output.WriteLine("> " + line);
                    var space = line.IndexOf(' ');
                    var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
                    var argument = space < 0 ? "" : line.Substring(space + 1).Trim();
                    if (command == "quit")
                        break;
                    if (command == "wait" && double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    {
                        Pump(TimeSpan.FromSeconds(seconds), null, true);
                        continue;
                    }
                    Do(() => Command(command, argument));
                    Pump(Settle, Quiet, false);
                    Show(true);
                }

                Do(() => android.CallActivityOnPause(activity));
                Do(() => android.CallActivityOnStop(activity));
                Pump(Settle, Quiet, false);
            }
            finally
            {
                Forms.Dialog = null;
                Forms.MainThread = previousMainThread;
                SetSynchronizationContext(previousContext);
                output.Flush();
            }
        }

        /// <summary>The next input line; while none has come, the app runs and each change of page is shown.</summary>
        string NextLine()
        {
            string line;
            while (!lines.TryTake(out line))
            {
                if (lines.IsCompleted)
                    return null;
                Pump(TimeSpan.FromMilliseconds(100), null, true);
            }
            return line;
        }

        /// <summary>
        /// Runs main-thread work for at most max, or (given quiet) until the app has settled: no work
        /// for that long, and an alert open or no HTTP request under way and no busy indicator on screen.
        /// </summary>
        void Pump(TimeSpan max, TimeSpan? quiet, bool showChanges)
        {
            var end = DateTime.UtcNow + max;
            var idle = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                if (work.TryTake(out var action, 20))
                {
                    Do(action);
                    // As Android's renderer does, a page set by that work appears at once, even while more work follows.
                    SyncPages();
                    idle = DateTime.UtcNow;
                    continue;
                }
                if (SyncPages())
                    idle = DateTime.UtcNow;
                if (showChanges && dirty)
                    Show(false);
                if (quiet != null && DateTime.UtcNow - idle >= quiet)
                {
                    lock (dialogs)
                        if (dialogs.Count > 0 || HttpWatch.Pending <= 0 && !new Screen().Busy(Xamarin.Forms.Application.Current))
                            break;
                    idle = DateTime.UtcNow;
                }
            }
            SyncPages();
        }

        void Do(Action action)
        {
            dirty = true;
            try
            {
                action();
            }
            catch (Exception e)
            {
                output.WriteLine($"[error] {e.GetType().Name}: {e.Message}");
            }
        }

        /// <summary>
        /// What Android's renderer does: the page tree on screen gets a platform (IsPlatformEnabled, so its
        /// alerts are sent), pages that come into view appear, pages that leave it disappear.
        /// </summary>
        bool SyncPages()
        {
            var pages = Screen.VisiblePages(Xamarin.Forms.Application.Current);
            if (pages.SequenceEqual(shown))
                return false;
            var old = shown;
            shown = pages;
            foreach (var visual in pages.Take(1).Concat(pages.Take(1).SelectMany(p => p.Descendants())).OfType<VisualElement>())
                visual.IsPlatformEnabled = true;
            foreach (var page in old.Where(p => !pages.Contains(p)).Reverse())
                Do(page.SendDisappearing);
            foreach (var page in pages.Where(p => !old.Contains(p)))
                Do(page.SendAppearing);
            return true;
        }

        void Show(bool always)
        {
            dirty = false;
            var next = new Screen();
            string text;
            try
            {
                lock (dialogs)
                    text = next.Render(Xamarin.Forms.Application.Current, dialogs.ToList());
            }
            catch (Exception e)
            {
                text = $"[screen error] {e.GetType().Name}: {e.Message}";
            }
            screen = next;
            if (always || text != lastScreen)
                output.WriteLine(text);
            lastScreen = text;
            output.Flush();
        }

        void Command(string command, string argument)
        {
            object dialog;
            lock (dialogs)
                dialog = dialogs.FirstOrDefault();
            if (dialog != null && command != "answer" && command != "scan" && command != "show")
            {
                output.WriteLine("(answer first: " + Screen.DialogText(dialog) + ")");
                return;
            }

            Target target;
            string rest;
            switch (command)
            {
                case "show":
                    return;
                case "tap":
                    target = screen.Find("tap", argument);
                    if (target == null)
                        output.WriteLine($"(nothing to tap named \"{argument}\")");
                    else if (target.Element is VisualElement visual && !visual.IsEnabled || target.Element is Cell cell && !cell.IsEnabled)
                        output.WriteLine("(disabled)");
                    else
                        target.Act();
                    return;
                case "type":
                    (target, rest) = screen.FindLeading("field", argument);
                    if (target == null)
                    {
                        output.WriteLine($"(no field at the start of \"{argument}\")");
                        return;
                    }
                    var enter = rest == "enter" || rest.EndsWith(" enter");
                    if (rest != "enter")
                    {
                        var text = enter ? rest.Substring(0, rest.Length - " enter".Length) : rest;
                        ((InputView)target.Element).Text = text;
                    }
                    if (enter)
                        target.Act();
                    return;
                case "pick":
                    (target, rest) = screen.FindLeading("picker", argument);
                    if (target?.Element is Picker picker)
                    {
                        var items = picker.Items.ToList();
                        var item = items.FirstOrDefault(i => string.Equals(i, rest, StringComparison.OrdinalIgnoreCase))
                            ?? items.FirstOrDefault(i => i.StartsWith(rest, StringComparison.OrdinalIgnoreCase))
                            ?? items.FirstOrDefault(i => i.IndexOf(rest, StringComparison.OrdinalIgnoreCase) >= 0);
                        if (item == null || rest.Length == 0)
                            output.WriteLine($"(no item \"{rest}\"; items: {string.Join(" | ", items)})");
                        else
                            picker.SelectedIndex = items.IndexOf(item);
                    }
                    else if (target?.Element is DatePicker date)
                        date.Date = DateTime.Parse(rest, CultureInfo.CurrentCulture);
                    else if (target?.Element is TimePicker time)
                        time.Time = TimeSpan.Parse(rest, CultureInfo.InvariantCulture);
                    else
                        output.WriteLine($"(no picker at the start of \"{argument}\")");
                    return;
                case "toggle":
                    target = screen.Find("switch", argument);
                    if (target?.Element is Switch toggle) toggle.IsToggled = !toggle.IsToggled;
                    else output.WriteLine($"(no switch named \"{argument}\")");
                    return;
                case "scan":
                    var data = Encoding.UTF8.GetBytes(argument.Replace("\\n", "\n"));
                    activity.OnBarcodeData(data, data.Length);
                    return;
                case "sign":
                    if (screen.Targets.FirstOrDefault(t => t.Kind == "pad")?.Element is SignaturePadView pad)
                        pad.AddStroke(new[] { new Point(20, 60), new Point(60, 20), new Point(100, 70), new Point(160, 30) });
                    else
                        output.WriteLine("(no signature pad)");
                    return;
                case "back":
                    var main = Xamarin.Forms.Application.Current.MainPage;
                    var modal = main.Navigation.ModalStack.LastOrDefault();
                    if (modal != null && !modal.SendBackButtonPressed())
                        main.Navigation.PopModalAsync();
                    else if (modal == null && !main.SendBackButtonPressed())
                        output.WriteLine("(nothing to go back to: Android would close the app)");
                    return;
                case "answer":
                    Answer(dialog, argument);
                    return;
                default:
                    output.WriteLine(help);
                    return;
            }
        }

        /// <summary>Answers with the button named so (ignoring case), else the first whose text contains the answer.</summary>
        void Answer(object dialog, string answer)
        {
            var buttons = (dialog is AlertArguments a ? new[] { a.Accept, a.Cancel }
                : dialog is ActionSheetArguments s ? (s.Buttons ?? new string[0]).Append(s.Destruction).Append(s.Cancel)
                : new string[0]).Where(b => b != null).ToList();
            var button = buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase))
                ?? buttons.FirstOrDefault(b => b.IndexOf(answer, StringComparison.OrdinalIgnoreCase) >= 0);
            switch (dialog)
            {
                case null:
                    output.WriteLine("(no alert open)");
                    return;
                case AlertArguments alert when button != null:
                    alert.SetResult(button == alert.Accept);
                    break;
                case ActionSheetArguments sheet when button != null:
                    sheet.SetResult(button);
                    break;
                case PromptArguments prompt:
                    prompt.SetResult(string.Equals(answer, prompt.Cancel, StringComparison.OrdinalIgnoreCase) ? null : answer);
                    break;
                default:
                    output.WriteLine($"(no button \"{answer}\": {Screen.DialogText(dialog)})");
                    return;
            }
            lock (dialogs)
                dialogs.Remove(dialog);
        }
    }

    /// <summary>Counts the app's HTTP requests under way (HttpClient's diagnostic events).</summary>
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int started, pending;

        public static int Pending => pending;

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 0)
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref pending);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref pending);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
