using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BrinoRix.Tests.Common
{
    /// <summary>
    /// Answers the app's alerts and action sheets as a user would, and notes the alerts' messages.
    /// </summary>
    abstract class DialogHost
    {
        private Action<object> _previousDialog;

        public List<string> Alerts { get; } = new List<string>();
        /// <summary>Answer to yes/no alerts.</summary>
        public bool Answer { get; set; }
        /// <summary>Answer to action sheets.</summary>
        public string Choice { get; set; }
        /// <summary>Answers to the next action sheets, in turn, before Choice.</summary>
        public Queue<string> Choices { get; } = new Queue<string>();

        protected void AnswerDialogs()
        {
            // Once the Android stand-in is initialized (by an earlier test) it answers first; its Dialog hook lets the host answer.
            _previousDialog = Forms.Dialog;
            if (Forms.IsInitialized)
                Forms.Dialog = Reply;
            else
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Reply(a));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Reply(a));
            }
        }

        protected void StopAnswering()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            Forms.Dialog = _previousDialog;
        }

        private void Reply(object dialog)
        {
            if (dialog is AlertArguments alert)
            {
                lock (Alerts)
                    Alerts.Add(alert.Message);
                alert.SetResult(Answer);
            }
            else if (dialog is ActionSheetArguments sheet)
                sheet.SetResult(Choices.Count > 0 ? Choices.Dequeue() : Choice);
        }

        public async Task<string> UntilAlert(int count)
        {
            await TestApp.Until(() => Task.FromResult(Alerts.Count >= count));
            lock (Alerts)
                return Alerts.ElementAtOrDefault(count - 1);
        }
    }
}
