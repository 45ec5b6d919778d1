/*
 * Builds a scrolling page that, for each of four icon classes, shows a heading with the class name
 * and then one row per property. Each row pairs the image loaded from the property's string value
 * with the property's name, so every icon can be checked by eye.
 */
using System.Reflection;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class VerifyImagesPage : ContentPage
    {
        public VerifyImagesPage()
        {
            Title = "Verify Images";

            var content = new StackLayout();
            ShowImages(content, typeof(Icons.Button));
            ShowImages(content, typeof(Icons.MasterDetailMenu));
            ShowImages(content, typeof(Icons.Menu));
            ShowImages(content, typeof(Icons.Toolbar));

            Content = new ScrollView { Content = content };
        }

        void ShowImages(StackLayout content, System.Type type)
        {
            var children = content.Children;

            children.Add(new Label
            {
                Text = type.Name,
                FontSize = FontSize.Medium,
                BackgroundColor = Color.LightBlue,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand
            });

            // Only properties declared on the type itself are listed, and each is read as static
            // through GetValue(null); a value that is not a string gives the image a null source.
            foreach (var p in type.GetTypeInfo().DeclaredProperties)
            {
                var sl = new StackLayout { Orientation = StackOrientation.Horizontal };

                // The background colour marks the image's area even when nothing is drawn.
                sl.Children.Add(new Image
                {
                    Source = (p.GetValue(null) as string),
                    BackgroundColor = Color.GreenYellow
                });

                sl.Children.Add(new Label { Text = p.Name });

                content.Children.Add(sl);
            }
        }
    }
}
