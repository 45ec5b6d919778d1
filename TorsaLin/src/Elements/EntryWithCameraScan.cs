/*
 * Combines a text entry with a camera icon in a one-row grid: the entry fills the remaining width
 * and the icon takes only the width it needs on the right. Tapping the icon runs a barcode scan
 * and writes any non-null result into the entry. Text, font size, select-on-focus and the enabled
 * state are passed through to the inner entry. Layout sizes the icon to match the entry's height.
 */
using Xamarin.Forms;

namespace TorsaLin.Elements
{
    public class EntryWithCameraScan : Grid
    {
        private readonly ExtendedEntry _entry;
        private readonly Image _btn;

        public EntryWithCameraScan()
        {
            Margin = new Thickness(0);
            Padding = new Thickness(0);

            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            ColumnSpacing = 0f;
            RowSpacing = 0f;

            _entry = new ExtendedEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            Children.Add(_entry, 0, 0);

            _btn = new Image
            {
                Source = Icons.Button.Camera,
                Margin = new Thickness(5, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            _btn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // This view's Navigation is handed to the scanner, and a null result leaves
                    // the current text untouched.
                    string text = await BarcodeScanner.Scan(Navigation, "", "");

                    if (text != null)
                    {
                        _entry.Text = text;
                    }
                })
            });

            Children.Add(_btn, 1, 0);
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // IsEnabled is a property of the grid itself, so each change is copied down to both
            // children.
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                _entry.IsEnabled = IsEnabled;
                _btn.IsEnabled = IsEnabled;
            }
        }

        public string Text
        {
            get => _entry.Text;
            set => _entry.Text = value;
        }

        public double FontSize
        {
            get => _entry.FontSize;
            set => _entry.FontSize = value;
        }

        public bool SelectAllOnFocus
        {
            get => _entry.SelectAllOnFocus;
            set => _entry.SelectAllOnFocus = value;
        }

        public bool IsCameraScanEnabled
        {
            // Only the icon's visibility changes; the entry is unaffected.
            get => _btn.IsVisible;
            set => _btn.IsVisible = value;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);

            // HeightRequest is negative until it is set, so this runs only once, on the first
            // layout where the entry is taller than 10: an entry 44 high gives the icon 40, and
            // later layouts leave the icon alone.
            if (_btn.HeightRequest < 0 && _entry.Height > 10)
            {
                _btn.HeightRequest = _entry.Height - 4;
            }
        }

        /// <summary>
        /// Exposes the inner entry typed as a plain Entry, so callers can reach its events and
        /// other members.
        /// </summary>
        public Entry Entry
        {
            get
            {
                return _entry;
            }
        }
    }
}
