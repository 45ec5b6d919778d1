// Stands in for the NuGet package Acr.UserDialogs (namespace Acr.UserDialogs): UserDialogs.Init and
// UserDialogs.Instance. Nothing is drawn: each dialog writes what it would show to the console and
// completes at once (an action sheet picks its Cancel option). Init takes the Android activity as
// object, so the projects that only use Instance need no Android stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();

        /// <summary>Called by the Android activity at start; the console stand-in needs nothing from it.</summary>
        public static void Init(object activity)
        {
        }
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        IDisposable ActionSheet(ActionSheetConfig config);
        IDisposable Toast(ToastConfig config);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        void ShowLoading(string title = null);
        void HideLoading();
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        void Show();
    }

    public enum ToastPosition
    {
        Top,
        Bottom
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public System.Drawing.Color? BackgroundColor { get; set; }
        public ToastPosition Position { get; set; }

        public ToastConfig SetPosition(ToastPosition position)
        {
            Position = position;
            return this;
        }
    }

    public class ActionSheetOption
    {
        public ActionSheetOption(string text, Action action = null, string icon = null)
        {
            Text = text;
            Action = action;
            ItemIcon = icon;
        }

        public string Text { get; set; }
        public Action Action { get; set; }
        public string ItemIcon { get; set; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; set; }
        public ActionSheetOption Cancel { get; set; }
        public IList<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();

        public ActionSheetConfig Add(string text, Action action = null, string icon = null)
        {
            Options.Add(new ActionSheetOption(text, action, icon));
            return this;
        }
    }

    internal class ConsoleUserDialogs : IUserDialogs
    {
        private sealed class Done : IDisposable
        {
            public void Dispose()
            {
            }
        }

        private sealed class ProgressDialog : IProgressDialog
        {
            private string _title;
            private bool _showing;

            public string Title
            {
                get => _title;
                set
                {
                    _title = value;
                    if (_showing) Write("Loading", value);
                }
            }

            public void Show()
            {
                if (_showing) return;
                _showing = true;
                Write("Loading", _title);
            }

            /// <summary>
            /// Disposing only stops later Title changes from being written to the console, while in
            /// Acr.UserDialogs it closes the loading dialog.
            /// </summary>
            public void Dispose() => _showing = false;
        }

        private static void Write(string kind, string text) => Console.WriteLine($"[{kind}] {text}");

        /// <summary>
        /// okText is ignored, and disposing the returned object does nothing in this stub, while in
        /// Acr.UserDialogs disposing it dismisses the alert.
        /// </summary>
        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Write("Alert", string.IsNullOrEmpty(title) ? message : title + ": " + message);
            return new Done();
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            var options = config.Options.Select(x => x.Text).Concat(config.Cancel == null ? new string[0] : new[] { config.Cancel.Text });
            Write("ActionSheet", config.Title + ": " + string.Join(" | ", options) + (config.Cancel == null ? "" : " -> " + config.Cancel.Text));
            config.Cancel?.Action?.Invoke();
            return new Done();
        }

        public IDisposable Toast(ToastConfig config)
        {
            Write("Toast", config.Message);
            return new Done();
        }

        /// <summary>
        /// dismissTimer is ignored in this stub, while Acr.UserDialogs keeps the toast up for that
        /// time.
        /// </summary>
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null) => Toast(new ToastConfig(title));

        public void ShowLoading(string title = null) => Write("Loading", title);

        /// <summary>
        /// Empty in this stub, unlike Acr.UserDialogs, which closes the dialog that ShowLoading
        /// opened.
        /// </summary>
        public void HideLoading()
        {
        }

        /// <summary>
        /// onCancel and cancelText are ignored, so onCancel never runs, unlike Acr.UserDialogs,
        /// where a cancel button calls it.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            var dialog = new ProgressDialog { Title = title };
            if (show) dialog.Show();
            return dialog;
        }
    }
}
