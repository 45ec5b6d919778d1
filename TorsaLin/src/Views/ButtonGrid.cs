/*
 * Lays out the four slots of a ButtonGridViewModel as equal-width buttons in one row, each bound
 * by path to its slot's command, text, colors and enabled flag, with the grid's visibility bound
 * to the model. The grid owns its model and uses it as its BindingContext; a change to ButtonCount
 * rebuilds the columns so only the first N buttons are shown. It starts with four columns and is
 * hidden.
 */
using System.ComponentModel;
using Xamarin.Forms;

using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;

namespace TorsaLin.Views
{
    class ButtonGrid : Grid
    {
        /// <summary>
        /// ButtonCount is set here before the handler is attached, so no rebuild runs; the
        /// constructor lays out the four columns itself to match.
        /// </summary>
        private ButtonGridViewModel model = new ButtonGridViewModel
        {
            ButtonCount = 4,
            IsVisible = false,
        };
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;

        public ButtonGrid()
        {
            model.PropertyChanged += Model_PropertyChanged;
            BindingContext = model;

            VerticalOptions = LayoutOptions.End;
            ColumnSpacing = PlatformTools.OnPlatform(3, 0, 3);
            RowSpacing = 0;
            Padding = new Thickness(2, 0);

            // Hidden until the model's IsVisible becomes true.
            this.SetBinding(IsVisibleProperty, "IsVisible");

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            button1 = CreateButton(1);
            button2 = CreateButton(2);
            button3 = CreateButton(3);
            button4 = CreateButton(4);

            Children.Add(button1, 0, 0);
            Children.Add(button2, 1, 0);
            Children.Add(button3, 2, 0);
            Children.Add(button4, 3, 0);
        }

        /// <summary>
        /// Rebuilds from scratch: button1 always gets column 0, and each further button needs
        /// ButtonCount above its zero-based index, e.g. 2 gives two columns with button1 and
        /// button2, while 0 or a negative count still shows button1. Setting the current value
        /// again raises no event, so no rebuild happens.
        /// </summary>
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ButtonGridViewModel.ButtonCount))
            {
                Children.Clear();

                // clear column
                ColumnDefinitions.Clear();
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                Children.Add(button1, 0, 0);
                if (model.ButtonCount > 1)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    Children.Add(button2, 1, 0);
                }
                if (model.ButtonCount > 2)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    Children.Add(button3, 2, 0);
                }
                if (model.ButtonCount > 3)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    Children.Add(button4, 3, 0);
                }
            }
        }

        public ButtonGridViewModel Model => model;

        /// <summary>
        /// Paths are relative to the model as BindingContext, e.g. number 3 binds to Button3.Text.
        /// Visibility is derived from that same Text through StringEmptyConverter, so the text
        /// drives both the label and whether the button shows.
        /// </summary>
        private Button CreateButton(int number)
        {
            int height = PlatformTools.OnPlatform(75, 75, 75);

            var button = new Button
            {
                HeightRequest = height,
            };
            button.SetBinding(Button.CommandProperty, $"Button{number}.Command");
            button.SetBinding(Button.TextProperty, $"Button{number}.Text");
            button.SetBinding(Button.TextColorProperty, $"Button{number}.TextColor");
            button.SetBinding(Button.BackgroundColorProperty, $"Button{number}.BackgroundColor");
            button.SetBinding(IsVisibleProperty, $"Button{number}.Text", converter: new StringEmptyConverter(false));
            button.SetBinding(IsEnabledProperty, $"Button{number}.IsEnabled");

            return button;
        }
    }
}
