/*
 * Builds the list cell that displays one product: a horizontal row with an optional 50-unit-wide
 * thumbnail, then a column that stacks the ID and ID1 labels above a single-line name. Every value
 * comes from bindings against the cell's BindingContext, so the bound item must expose ID, ID1,
 * Name and ImageInfo.Thumbnail. The thumbnail is included only when the system setting
 * UpdateProductImages is true, and that setting defaults to false.
 */
using Xamarin.Forms;
using TorsaLin.Data.Objects;

namespace TorsaLin.Pages.Elements
{
    public class ProductViewCell : ViewCell
    {
        public ProductViewCell()
        {
            var layout = new StackLayout
            {
                Spacing = 5,
                Padding = 1,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // The setting is read once, in the constructor, so changing it affects only cells
            // created afterwards.
            if (TerminalConfiguration.System.GetBoolean("UpdateProductImages", false))
            {
                var image = new Image
                {
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFit
                };
                image.SetBinding(Image.SourceProperty, "ImageInfo.Thumbnail");
                layout.Children.Add(image);
            }

            // StartAndExpand makes the ID claim the spare width of the inner row, which pushes ID1
            // to its right end.
            var idLabel = new Label
            {
                FontSize = FontSize.Small,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            idLabel.SetBinding(Label.TextProperty, "ID");

            var id1Label = new Label
            {
                FontSize = FontSize.Small
            };
            id1Label.SetBinding(Label.TextProperty, "ID1");

            // Tail truncation keeps a long name on one line so every row stays the same height.
            var nameLabel = new Label
            {
                FontSize = FontSize.Small,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");

            layout.Children.Add(new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Padding = 0,
                        Spacing = 5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            idLabel,
                            id1Label
                        }
                    },
                    nameLabel
                },
                Spacing = 5,
                Padding = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical
            });

            View = layout;
        }
    }
}
