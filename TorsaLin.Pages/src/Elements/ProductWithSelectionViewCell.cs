/*
 * Provides a selectable product list cell and the ProductWithSelection wrapper that the cell binds
 * to. The wrapper pairs a Product with an IsSelected flag and forwards IsFavorite to the product.
 * Both properties raise change notifications, so the cell's background colour, star icon and
 * context-menu text update when they change. The cell repeats the plain product layout through
 * "Product." paths and adds a star image plus a Favorite/Unfavorite context action. When the
 * action is tapped, the bound wrapper is handed to the OnFavorite command on the parent's binding
 * context.
 */
using System;
using System.Globalization;
using System.Linq;
using TorsaLin.Data.Objects;
using Xamarin.Forms;
using ImageIconResources = TorsaLin.Icons.Toolbar;

namespace TorsaLin.Pages.Elements
{
    public class ProductWithSelectionViewCell : ViewCell
    {
        private readonly MenuItem _favoriteAction;

        public ProductWithSelectionViewCell()
        {
            // The fixed text is only a placeholder: the binding on the next line replaces it from
            // IsFavorite as soon as a binding context is set.
            _favoriteAction = new MenuItem { Text = L10N.GetText("Favorite"), IsDestructive = false };
            _favoriteAction.SetBinding(MenuItem.TextProperty, "IsFavorite", converter: new FavoriteToTextConverter());
            // The "." path binds the whole ProductWithSelection, so the click handler receives the
            // wrapper rather than the bare Product.
            _favoriteAction.SetBinding(MenuItem.CommandParameterProperty, ".");
            _favoriteAction.Clicked += (sender, e) =>
            {
                var menuItem = (MenuItem) sender;
                var product = (ProductWithSelection) menuItem.CommandParameter;
                // The command comes from the parent's binding context, which is cast to
                // ProductContextActionsBinding, and not from the item itself.
                var bindingContext = Parent.BindingContext as ProductContextActionsBinding;
                bindingContext.OnFavorite.Execute(product);
            };
            ContextActions.Add(_favoriteAction);

            var layout = new StackLayout
            {
                Spacing = 5,
                Padding = 1,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            if (TerminalConfiguration.System.GetBoolean("UpdateProductImages", false))
            {
                var image = new Image
                {
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFit
                };
                image.SetBinding(Image.SourceProperty, "Product.ImageInfo.Thumbnail");
                layout.Children.Add(image);
            }

            var idLabel = new Label
            {
                FontSize = FontSize.Small,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            idLabel.SetBinding(Label.TextProperty, "Product.ID");

            var id1Label = new Label
            {
                FontSize = FontSize.Small
            };
            id1Label.SetBinding(Label.TextProperty, "Product.ID1");

            var nameLabel = new Label
            {
                FontSize = FontSize.Small,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            nameLabel.SetBinding(Label.TextProperty, "Product.Name");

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

            // The star's visibility follows IsFavorite, so it appears and disappears together with
            // the changing menu text.
            var favoriteImage = new Image { Source = ImageIconResources.Star };
            favoriteImage.SetBinding(VisualElement.IsVisibleProperty, "IsFavorite");
            layout.Children.Add(favoriteImage);

            // The whole row's background follows IsSelected. For example, setting IsSelected to
            // true notifies the binding, and the converter returns the highlight colour.
            layout.SetBinding(VisualElement.BackgroundColorProperty, "IsSelected", converter: new SelectionToBackgroundColorConverter());

            View = layout;
        }
        
        /// <summary>
        /// Maps true to a fixed highlight colour and false to white. Any non-bool value, including
        /// null, throws NotImplementedException.
        /// </summary>
        private class SelectionToBackgroundColorConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                bool isSelected;
                if ((value is bool))
                {
                    isSelected = (bool) value;
                }
                else
                {
                    throw new NotImplementedException();
                }
                return isSelected ? Color.FromHex("#557adbff") : Color.White;
            }
        
            /// <summary>
            /// Only Convert is used, because the background binding flows only from the item to the
            /// view.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter,
                CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Chooses the localized "Unfavorite" text when the product is already a favorite and
        /// "Favorite" otherwise. Non-bool input throws.
        /// </summary>
        private class FavoriteToTextConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (!(value is bool))
                {
                    throw new NotImplementedException();
                }
                var isFavorite = (bool) value;
                return L10N.GetText(isFavorite ? "Unfavorite" : "Favorite");
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }
    }
    
    /// <summary>
    /// Gives each product an observable selection flag without changing the Product type.
    /// </summary>
    public class ProductWithSelection : ObservableObject
    {
        private bool _isSelected;

        public ProductWithSelection(Product product)
        {
            Product = product;
        }
        
        /// <summary>
        /// Assigned only in the constructor, so a wrapper always refers to the same product.
        /// </summary>
        public Product Product { get; private set; }
        
        public bool IsSelected
        {
            get => _isSelected;
            // Notifies through the base class so the cell's background binding refreshes.
            set => SetProperty(ref _isSelected, value);
        }
        public bool IsFavorite
        {
            get => Product.IsFavorite;
            // Writes through to the wrapped product and then raises a notification on the wrapper,
            // because the cell observes the wrapper and not the Product.
            set
            {
                Product.IsFavorite = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns null for null input. Otherwise it returns a new list with one wrapper per
        /// product, in the same order, each starting unselected.
        /// </summary>
        internal static System.Collections.Generic.IList<ProductWithSelection> Wrap(System.Collections.Generic.IList<Product> products)
        {
            if (products == null)
            {
                return null;
            }
            return products.Select(x => new ProductWithSelection(x)).ToList();
        }
    }
}
