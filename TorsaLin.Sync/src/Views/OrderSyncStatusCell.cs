/*
 * Builds the list row for one order's sync state. The row colour, title, busy spinner and status
 * line all bind to the row's OrderSyncStatusViewModel, so changing those properties on the model
 * updates the row.
 */
using Xamarin.Forms;

using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;

namespace TorsaLin.Sync.Views
{
    class OrderSyncStatusCell : ViewCell
    {
        public OrderSyncStatusCell()
        {
            var stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
            // Binding the outer stack's background lets the page colour the whole row green or
            // red.
            stack.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");

            var titlestack = new StackLayout { Orientation = StackOrientation.Horizontal };
            var title = new Label
            {
                FontSize = FontSize.Large,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            title.SetBinding(Label.TextProperty, "Title");
            titlestack.Children.Add(title);
            var progress = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.End,
            };
            progress.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            titlestack.Children.Add(progress);
            stack.Children.Add(titlestack);

            var status = new Label
            {
                FontSize = FontSize.Medium,
            };
            status.SetBinding(Label.TextProperty, "Status");
            // The status line takes both its text and its visibility from Status.
            // StringEmptyConverter, given false, turns emptiness into visibility, so a row with no
            // message can show just its title.
            status.SetBinding(VisualElement.IsVisibleProperty, "Status", converter: new StringEmptyConverter(false));
            stack.Children.Add(status);

            View = stack;
        }
    }
}
