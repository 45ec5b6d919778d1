/*
 * Builds a list row bound to an item's Name, Quantity and GrossWeight. The name fills the left
 * part of a horizontal row, and quantity sits above gross weight in a narrow column pushed to the
 * right edge. Values come from whatever object is the cell's binding context, so the bound
 * properties must exist under those names or the labels show nothing.
 */
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    class PackageCell : ViewCell
    {

        public PackageCell()
        {
            Label lblName = new Label
            {
                FontSize = FontSize.Medium,
            };
            lblName.SetBinding(Label.TextProperty, "Name");

            StackLayout stackLayout = new StackLayout() { Padding = new Thickness(0, 0, 0, 0), Spacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand };
            stackLayout.Children.Add(lblName);

            Label lblQuantity = new Label
            {
                FontSize = FontSize.Medium,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            // The fixed 75-unit width keeps the right column the same size on every row, so
            // quantity and weight values line up down the list.
            lblQuantity.WidthRequest = 75;
            lblQuantity.SetBinding(Label.TextProperty, "Quantity");

            Label lblGrossWeight = new Label
            {
                FontSize = FontSize.Small,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            lblGrossWeight.WidthRequest = 75;
            lblGrossWeight.SetBinding(Label.TextProperty, "GrossWeight");


            StackLayout subStackLayout = new StackLayout() { Padding = new Thickness(0, 0, 0, 0), Spacing = 0, HorizontalOptions = LayoutOptions.EndAndExpand };
            subStackLayout.Children.Add(lblQuantity);
            subStackLayout.Children.Add(lblGrossWeight);



            StackLayout rowStackLayout = new StackLayout()
            {
                Padding = new Thickness(10, 3, 10, 3),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children = { stackLayout, subStackLayout }
            };

            View = rowStackLayout;

        }

    }
}
