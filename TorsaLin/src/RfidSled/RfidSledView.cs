/*
 * Displays a reader's connection state and battery level in a tappable panel. The constructor
 * builds a grid with the title and battery reading on the first row and the status text and detail
 * each spanning both columns below it. It also subscribes to the sled's status and battery events.
 * Status events rewrite the labels and tint the grid's background by state, and tapping the panel
 * asks a disconnected sled to connect.
 */
using Xamarin.Forms;
using TorsaLin.DependencyServices;
using Syvidex;

namespace TorsaLin.RfidSled
{
    public class RfidSledView
        : ContentView
    {
        /// <summary>
        /// The two status labels are rewritten by status events and the battery label by battery
        /// events.
        /// </summary>
        readonly Label _statusText;
        readonly Label _statusDetail;
        readonly Label _battery;

        public RfidSledView(IRfidSled sled)
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            Margin = new Thickness(0);
            Padding = new Thickness(0);

            // The sled is passed in as the command parameter, so Tapped receives it without
            // needing a field.
            GestureRecognizers.Add(
                new TapGestureRecognizer
                {
                    Command = new Command(Tapped),
                    CommandParameter = sled,
                });

            sled.StatusChanged += Sled_StatusChanged;
            sled.BatteryStatus += Sled_BatteryStatus;

            var grid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(5),
                ColumnSpacing = 3,
                RowSpacing = 3,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
            };

            _statusText = new Label
            {
                Text = "",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = FontSize.Small,
                FontAttributes = FontAttributes.Bold,
            };

            _statusDetail = new Label
            {
                Text = "",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = FontSize.Small,
            };

            _battery = new Label
            {
                Text = "",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = FontSize.Normal,
                FontAttributes = FontAttributes.Bold,
            };

            var titleLabel = new Label
            {
                Text = "RFID Reader",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = FontSize.Normal,
                FontAttributes = FontAttributes.Bold,
            };

            grid.Children.Add(titleLabel, 0, 0);
            grid.Children.Add(_battery, 1, 0);
            // Arguments are left, right, top and bottom: columns 0 up to 2 exclusive on row 1, so
            // the status text spans both the title and battery columns.
            grid.Children.Add(_statusText, 0, 2, 1, 2);
            grid.Children.Add(_statusDetail, 0, 2, 2, 3);

            Content = grid;
        }

        void Sled_BatteryStatus(object sender, BatteryStatusEventArgs e)
        {
            // VoltagePercent is treated as a fraction from 0 to 1: 0.8734 shows as "Bat. 87.34%".
            // -1 means no reading, shown as no text.
            _battery.Text = e.VoltagePercent < 0 ? "" : string.Format("Bat. {0:F2}%", e.VoltagePercent * 100.0);
        }

        void Sled_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            // Events whose sender is not a sled are ignored entirely, and the labels are not
            // touched.
            if (sender is IRfidSled sled)
            {
                _statusText.Text = e.StatusText;
                _statusDetail.Text = e.StatusDetail;

                // Only these three states change the color; any other status keeps the background
                // set by the last recognized one.
                switch (e.Status)
                {
                    case RfidSledStatus.Connecting:
                        Content.BackgroundColor = Color.Orange;
                        break;
                    case RfidSledStatus.Connected:
                        Content.BackgroundColor = Color.LightGreen;
                        break;
                    case RfidSledStatus.Error:
                        Content.BackgroundColor = Color.IndianRed;
                        // The hint matches Tapped, which calls Connect when the sled reports that
                        // it is not connected.
                        _statusText.Text += " (tap to connect)";
                        break;
                    default:
                        break;
                }
            }
        }

        void Tapped(object obj)
        {
            // A tap on a connected sled does nothing, and the type check also ignores any argument
            // that is not a sled.
            if (obj is IRfidSled sled && !sled.IsConnected)
            {
                sled.Connect();
            }
        }
    }
}
