/*
 * Shows one product as a horizontal row of name, quantity, " x " and price labels. The three
 * bindable properties hold the values, and OnPropertyChanged copies them into the labels when one
 * changes. The labels stay empty until a value is set, and the quantity, separator and price
 * labels appear only when both numbers are positive.
 */
#region

using TorsaLin;
using Xamarin.Forms;

#endregion

namespace Module.DrariNo.Views
{
    internal class ProductCell : ViewCell
    {
        public static readonly BindableProperty NameProperty = BindableProperty.Create("Name", typeof(string), typeof(ProductCell), null);

        /// <summary>
        /// The double.MaxValue default passes the positive test. So if Price is set to a positive
        /// value and Quantity is never set, the amount labels still show.
        /// </summary>
        public static readonly BindableProperty QuantityProperty = BindableProperty.Create("Quantity", typeof(double), typeof(ProductCell), double.MaxValue);

        public static readonly BindableProperty PriceProperty = BindableProperty.Create("Price", typeof(double), typeof(ProductCell), double.MaxValue);

        private readonly Label _lblName;

        private readonly Label _lblQuantity;
        private readonly Label _lblSeparator;

        private readonly Label _lblPrice;

        public ProductCell()
        {
            // With zero spacing the labels sit side by side, and gaps come only from the
            // separator's spaces. The name label's FillAndExpand takes the leftover width and
            // pushes the amounts to the right.
            var root = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 5, 5, 5),
                Spacing = 0.0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            _lblName = new Label
            {
                FontSize = FontSize.Large,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            root.Children.Add(_lblName);

            _lblQuantity = new Label
            {
                FontSize = FontSize.Medium,
                VerticalOptions = LayoutOptions.Center
            };
            root.Children.Add(_lblQuantity);

            // The fixed text is never changed; the label is only hidden or shown together with the
            // quantity and price labels.
            _lblSeparator = new Label
            {
                FontSize = FontSize.Medium,
                VerticalOptions = LayoutOptions.Center,
                Text = " x "
            };
            root.Children.Add(_lblSeparator);

            _lblPrice = new Label
            {
                FontSize = FontSize.Medium,
                VerticalOptions = LayoutOptions.Center
            };
            root.Children.Add(_lblPrice);

            View = root;
        }

        public double Quantity
        {
            get => (double)GetValue(QuantityProperty);
            set => SetValue(QuantityProperty, value);
        }

        public double Price
        {
            get => (double)GetValue(PriceProperty);
            set => SetValue(PriceProperty, value);
        }

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Price and Quantity share one branch because visibility depends on both. For example,
            // Price 3.5 with Quantity 2 shows "2 x 3.50", while Quantity 0 hides all three labels,
            // though their text is still updated.
            if (propertyName == PriceProperty.PropertyName || propertyName == QuantityProperty.PropertyName)
            {
                _lblPrice.IsVisible = Price > 0 && Quantity > 0;
                _lblQuantity.IsVisible = Price > 0 && Quantity > 0;
                _lblSeparator.IsVisible = Price > 0 && Quantity > 0;
                // "N2" formats with two decimals and the current culture's group separator, so
                // 1234.5 shows as "1,234.50" under an English culture.
                _lblPrice.Text = Price.ToString("N2");
                _lblQuantity.Text = Quantity.ToString();
                return;
            }

            if (propertyName == NameProperty.PropertyName) _lblName.Text = Name;
        }
    }
}
