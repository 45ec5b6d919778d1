/*
 * Shows the application log as a list page and lets the user refresh or clear it. The list is
 * filled from BusinessLayer.GetLog() when the page is built, read again on pull-to-refresh, and
 * read again after the Delete toolbar item clears the log once the user confirms. Each row is a
 * LogItemViewCell, which binds to the Date, Level, Message and Exception properties of a log
 * entry.
 */
using System;
using Xamarin.Forms;
using TorsaLin.Data;
using TorsaLin.ViewModels;

namespace TorsaLin.Views
{
    public class LogViewer : BaseView
    {
        public LogViewer()
        {
            BindingContext = new BaseViewModel { Title = T("Title.LogViewer") };

            var listView = new ListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(LogItemViewCell)),
                ItemsSource = BusinessLayer.GetLog()
            };
            listView.ItemSelected += (s, e) =>
            {
                // Clearing the selection right away stops a tapped row from staying highlighted.
                // The null assignment raises ItemSelected once more, and that second call only
                // sets null again.
                listView.SelectedItem = null;
            };
            listView.IsPullToRefreshEnabled = true;
            listView.RefreshCommand = new Command((s) => 
            {
                listView.ItemsSource = BusinessLayer.GetLog();
                // The list does not reset IsRefreshing by itself, so without this line the
                // pull-to-refresh spinner would keep showing.
                listView.IsRefreshing = false;
            });

            this.Content = listView;
            ToolbarItems.Add(new ToolbarItem("Delete", TorsaLin.Icons.Toolbar.Delete, async () =>
            {
                var result = await this.DisplayAlert(T("Title.Clear log"), T("Text.Clear log"), T("Button.Yes"), T("Button.No"));

                if (result)
                {
                    BusinessLayer.ClearLog();
                    // ItemsSource is assigned again so the emptied log shows at once instead of
                    // the rows that were just deleted.
                    listView.ItemsSource = BusinessLayer.GetLog();
                }
            }, ToolbarItemOrder.Default));
        }

        internal class LogItemViewCell : ViewCell
        {
            public LogItemViewCell()
            {
                var date = new Label { FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), HorizontalOptions = LayoutOptions.StartAndExpand };
                // The "{0:f}" format gives the long date with the short time in the current
                // culture.
                date.SetBinding(Label.TextProperty, "Date", stringFormat: "{0:f}");

                var level = new Label { FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)), HorizontalOptions = LayoutOptions.EndAndExpand };
                level.SetBinding(Label.TextProperty, "Level");

                var message = new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
                message.SetBinding(Label.TextProperty, "Message");

                var exception = new Label { FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)) };
                exception.SetBinding(Label.TextProperty, "Exception");

                // Message is on top, then date and level on one line, then the exception text.
                // HasUnevenRows on the list lets each row grow to fit these labels.
                var viewCell = new StackLayout{ Padding = new Thickness(0, 0, 0, 5), Spacing = 0, Orientation = StackOrientation.Vertical };
                viewCell.Children.Add(message);
                viewCell.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { date, level } });
                viewCell.Children.Add(exception);

                View = viewCell;
            }
        }
    }
}
