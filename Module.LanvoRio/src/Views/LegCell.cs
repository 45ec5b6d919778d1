/*
 * Provides a list cell that shows a header and a detail line for a flight leg and colours its
 * background by the FoundFrom flag. Each value is a bindable property. OnPropertyChanged copies
 * each change onto one of the two labels or onto the background, so bindings update the view with
 * no other wiring.
 */
using TorsaLin;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Module.LanvoRio.Views
{
    class LegCell : ViewCell
    {
        public static readonly BindableProperty
            HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(LegCell), "",
                defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty
            DetailsProperty = BindableProperty.Create(nameof(Details), typeof(string), typeof(LegCell), "",
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to false, which matches the PaleVioletRed background the layout starts with.
        /// </summary>
        public static readonly BindableProperty
            FoundFromProperty = BindableProperty.Create(nameof(FoundFrom), typeof(bool), typeof(LegCell), false,
                defaultBindingMode: BindingMode.OneWay);

        private readonly Label _header;
        private readonly Label _details;

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string Details
        {
            get => (string)GetValue(DetailsProperty);
            set => SetValue(DetailsProperty, value);
        }

        public bool FoundFrom
        {
            get => (bool)GetValue(FoundFromProperty);
            set => SetValue(FoundFromProperty, value);
        }

        /// <summary>
        /// Bindable property changes arrive here by name. Names not in the switch fall through, so
        /// only the base handler runs.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(Header):
                    _header.Text = Header;
                    break;
                case nameof(Details):
                    _details.Text = Details;
                    break;
                case nameof(FoundFrom):
                    // True gives LightGreen and false gives PaleVioletRed. View is the layout
                    // assigned in the constructor.
                    View.BackgroundColor = FoundFrom ? Color.LightGreen : Color.PaleVioletRed;
                    break;
            }
        }

        public LegCell()
        {
            // Starts with the same background that a false FoundFrom produces, so a cell with no
            // binding for FoundFrom looks unmatched.
            var layout = new StackLayout() { Padding = 5, Spacing = 5, HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Vertical, BackgroundColor = Color.PaleVioletRed };
            
            _header = new Label { FontSize = FontSize.Large };
            layout.Children.Add(_header);
            
            _details = new Label { FontSize = FontSize.Medium };
            layout.Children.Add(_details);
            
            // The labels are created before this point, so property changes raised later always
            // find _header and _details set.
            View = layout;
        }
    }
}
