/*
 * Builds a product detail panel whose rows are chosen once, in the constructor, from terminal
 * configuration flags and constructor arguments. Each chosen field gets a caption and value label
 * pair in a two-column grid, followed by an optional row of action buttons and an optional large
 * image. Update then copies a product's values into whichever value labels exist, looking up price
 * groups and the supplier name through BusinessLayer. When a stock quantity row exists, Update
 * also starts an asynchronous stock balance query. The query's result is applied only if no newer
 * Update has started since.
 */
using System.Collections.Generic;
using System.Linq;
using TorsaLin.Data;
using Xamarin.Forms;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DataService.Objects;

namespace TorsaLin.Pages.Views
{
    public class ProductInfoView : ContentView
    {
        /// <summary>
        /// Two-column grid: captions sit in the auto-sized column 0 and values in the star-sized
        /// column 1. Every row is appended in construction order, so the order of the constructor's
        /// steps is the on-screen order.
        /// </summary>
        private readonly Grid _gridEntry;

        /// <summary>
        /// Only _lblId is always created. Every other value label stays null when its configuration
        /// flag or argument turns it off, so Update checks each one for null before writing to it.
        /// </summary>
        private readonly Label _lblId;
        private readonly Label _lblId1;
        private readonly Label _lblId2;
        private readonly Label _lblName;
        private readonly Label _lblPrice1;
        private readonly Label _lblPrice2;
        private readonly Label _lblInfo1;
        private readonly Label _lblInfo2;
        private readonly Label _lblInfo3;
        private readonly Label _lblInfo4;
        private readonly Label _lblInfo5;
        private readonly Label _lblInfo6;
        private readonly Label _lblInfo7;
        private readonly Label _lblInfo8;
        private readonly Label _lblInfo9;
        private readonly Label _lblProdDesc;
        private readonly Label _lblFPakInDPak;
        private readonly Label _lblEpdNumber;
        private readonly Label _lblPriceGroup;
        private readonly Label _lblSupplier;
        private readonly Label _lblStcQty;

        private readonly Image _image;

        /// <summary>
        /// The product last passed to Update. It is null until then, and the button and image tap
        /// handlers read it when tapped, not when built.
        /// </summary>
        private Product _product;

        /// <summary>
        /// Counter that increases with each stock query. A query whose number no longer matches it
        /// is stale, and its result is dropped.
        /// </summary>
        private int _stockBalanceRequest;

        /// <summary>
        /// Creates the layout without a product. The caller fills it later through Update.
        /// </summary>
        public ProductInfoView(bool showName = true, bool showStockQuantity = false) :
            this(null, showName, showStockQuantity)
        {
        }

        public ProductInfoView(Product product, bool showName = true, bool showStockQuantity = false)
        {
            _gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 2,
                Padding = new Thickness(10)
            };
            _gridEntry.ColumnDefinitions.Add(
                new ColumnDefinition { Width = GridLength.Auto }
            );
            _gridEntry.ColumnDefinitions.Add(
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
            );

            // The product ID row takes no flag. Every row after it is gated by a System setting,
            // each with its own default.
            _lblId = AddProductInfoToGrid(L10N.GetText("ProdID"));
            if (TerminalConfiguration.System.GetBoolean("ProductInfo.ProdID1.Show", false))
            {
                _lblId1 = AddProductInfoToGrid(L10N.GetText("ProdID1"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.ProdID2.Show", false))
            {
                _lblId2 = AddProductInfoToGrid(L10N.GetText("ProdID2"));
            }

            if (showName)
            {
                _lblName = AddProductInfoToGrid(L10N.GetText("ProdNm"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Price1.Show", true))
            {
                _lblPrice1 = AddProductInfoToGrid(L10N.GetText("Pr1"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Price2.Show", true))
            {
                _lblPrice2 = AddProductInfoToGrid(L10N.GetText("Pr2"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info1.Show", true))
            {
                _lblInfo1 = AddProductInfoToGrid(L10N.GetText("PInf1"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info2.Show", true))
            {
                _lblInfo2 = AddProductInfoToGrid(L10N.GetText("PInf2"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info3.Show", true))
            {
                _lblInfo3 = AddProductInfoToGrid(L10N.GetText("PInf3"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info4.Show", false))
            {
                _lblInfo4 = AddProductInfoToGrid(L10N.GetText("PInf4"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info5.Show", false))
            {
                _lblInfo5 = AddProductInfoToGrid(L10N.GetText("PInf5"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info6.Show", false))
            {
                _lblInfo6 = AddProductInfoToGrid(L10N.GetText("PInf6"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info7.Show", false))
            {
                _lblInfo7 = AddProductInfoToGrid(L10N.GetText("PInf7"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info8.Show", false))
            {
                _lblInfo8 = AddProductInfoToGrid(L10N.GetText("PInf8"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Info9.Show", false))
            {
                _lblInfo9 = AddProductInfoToGrid(L10N.GetText("PInf9"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Description.Show", false))
            {
                _lblProdDesc = AddProductInfoToGrid(L10N.GetText("ProdDesc"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.FPakInDPak.Show", false))
            {
                _lblFPakInDPak = AddProductInfoToGrid(L10N.GetText("UPcsD"));
            }
            
            if (TerminalConfiguration.System.GetBoolean("ProductInfo.EpdNumber.Show", false))
            {
                _lblEpdNumber = AddProductInfoToGrid(L10N.GetText("EpdNo"));
            }

            if (TerminalConfiguration.System.GetBoolean("ProductInfo.PriceGroup.Show", false))
            {
                _lblPriceGroup = AddProductInfoToGrid(L10N.GetText("PriceGroup"));
            }
            
            if (TerminalConfiguration.System.GetBoolean("ProductInfo.Supplier.Show", false))
            {
                _lblSupplier = AddProductInfoToGrid(L10N.GetText("Supplier"));
            }

            
            // Inner grid for the action buttons. Each button adds one star column and is placed in
            // the last column index, so one button fills the row and two buttons get half each.
            Grid g = new Grid { Padding = 0, RowSpacing = 0, ColumnSpacing = 5 };
            
            // The stock row appears if either the setting or the showStockQuantity argument asks
            // for it. The stock balance button is created only together with that row.
            if (TerminalConfiguration.System.GetBoolean("ProductInfo.StcQty.Show", false) || showStockQuantity)
            {
                _lblStcQty = AddProductInfoToGrid(L10N.GetText("StcQty"));
                Button stockBalBtn = new Button
                {
                    Text = L10N.GetText("StockBalance"),
                    Command = new Command(async () => await SearchPages.StockBallanceView(Navigation, _product))
                };
                g.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                g.Children.Add(stockBalBtn, g.ColumnDefinitions.Count - 1, 0);
            }

            // An empty or whitespace-only setting means no product link button is created.
            string productLink = TerminalConfiguration.System.GetString("Product.Link", "");
            if (!string.IsNullOrWhiteSpace(productLink))
            {
                Button productLinkBtn = new Button
                {
                    Text = L10N.GetText("ProductInfo"),
                    Command = new Command(() =>
                    {
                        try
                        {
                            // The product's ID replaces {ProdID} at tap time. For example, with ID
                            // A1, the text item={ProdID} becomes item=A1. Any error from building
                            // or opening the URI is caught here, so a tap never throws.
                            Device.OpenUri(new System.Uri(productLink.Replace("{ProdID}", _product.ID)));
                        }
                        catch
                        {
                            // ignored
                        }
                    }),
                };
                g.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                g.Children.Add(productLinkBtn, g.ColumnDefinitions.Count - 1, 0);
            }

            // The button row is added only if at least one button was created. Its grid spans
            // columns 0 to 2 (both columns) of a new auto-height row.
            if (g.ColumnDefinitions.Count > 0)
            {
                int buttonRow = _gridEntry.RowDefinitions.Count;
                _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _gridEntry.Children.Add(g, 0, 2, buttonRow, buttonRow + 1);
            }
            
            // The large image is shown only when product images are updated and the thumbnail-only
            // mode is off.
            if (TerminalConfiguration.System.GetBoolean("UpdateProductImages", false) && 
                !TerminalConfiguration.System.GetBoolean("UpdateProductImages.OnlyThumbnail", false))
            {
                _image = new Image {Aspect = Aspect.AspectFit, Margin = new Thickness(6)};
                _image.GestureRecognizers.Add(
                    new TapGestureRecognizer
                    {
                        Command = new Command(async () =>
                        {
                            // Tapping opens the full image in a modal page, and does nothing when
                            // no product or large image is set.
                            if (_product?.ImageInfo?.LargeImage == null) return;
                            await Navigation.PushModalAsync(new ImageViewPage(_product.ImageInfo.LargeImage));
                        })
                    }
                );
                int rowIndex = _gridEntry.RowDefinitions.Count;
                _gridEntry.RowDefinitions.Add(
                    new RowDefinition { Height = GridLength.Auto }
                );
                _gridEntry.Children.Add(_image, 0, rowIndex);
                // The image spans both columns so it can use the full width of the panel.
                Grid.SetColumnSpan(_image, 2);
            }

            Content = _gridEntry;

            // With no product passed in, the labels keep their empty text until Update is called.
            if (product != null)
            {
                Update(product);
            }
        }

        /// <summary>
        /// Appends one auto-height row with a caption label in column 0 and an empty bold value
        /// label in column 1. It returns the value label so the caller can keep it as a field. The
        /// new row's index is the row count read before the row is added.
        /// </summary>
        private Label AddProductInfoToGrid(string label)
        {
            int currentRow = _gridEntry.RowDefinitions.Count;
            _gridEntry.RowDefinitions.Add(
                new RowDefinition { Height = GridLength.Auto }
            );
            Label valueLabel = new Label
            {
                FontSize = FontSize.Small, FontAttributes = FontAttributes.Bold, Text = string.Empty
            };
            _gridEntry.Children.Add(
                new Label { Text = label, FontSize = FontSize.Small}, 0, currentRow
            );
            _gridEntry.Children.Add(
                valueLabel, 1, currentRow
            );
            return valueLabel;
        }

        /// <summary>
        /// Overwrites the shown values with the given product's values. It can be called repeatedly
        /// on the same view, and each call also replaces _product for the tap handlers.
        /// </summary>
        public void Update(Product product)
        {
            _product = product;
            
            _lblId.Text = product.ID;
            if (_lblId1 != null)
            {
                _lblId1.Text = product.ID1;
            }
            if (_lblId2 != null)
            {
                _lblId2.Text = product.ID2;
            }
            if (_lblName != null)
            {
                _lblName.Text = product.Name;
            }
            if (_lblPrice1 != null)
            {
                // Prices use two fixed decimals, so 12.5 shows as 12.50. A null price sets the
                // label text to null.
                _lblPrice1.Text = product.Price1?.ToString("0.00");
            }
            if (_lblPrice2 != null)
            {
                _lblPrice2.Text = product.Price2?.ToString("0.00");
            }
            if (_lblInfo1 != null)
            {
                _lblInfo1.Text = product.Info1;
            }
            if (_lblInfo2 != null)
            {
                _lblInfo2.Text = product.Info2;
            }
            if (_lblInfo3 != null)
            {
                _lblInfo3.Text = product.Info3;
            }
            if (_lblInfo4 != null)
            {
                _lblInfo4.Text = product.Info4;
            }
            if (_lblInfo5 != null)
            {
                _lblInfo5.Text = product.Info5;
            }
            if (_lblInfo6 != null)
            {
                _lblInfo6.Text = product.Info6;
            }
            if (_lblInfo7 != null)
            {
                _lblInfo7.Text = product.Info7;
            }
            if (_lblInfo8 != null)
            {
                _lblInfo8.Text = product.Info8;
            }
            if (_lblInfo9 != null)
            {
                _lblInfo9.Text = product.Info9;
            }
            if (_lblProdDesc != null)
            {
                _lblProdDesc.Text = product.Description;
            }
            if (_lblFPakInDPak != null)
            {
                _lblFPakInDPak.Text = product.FPakInDPak?.ToString();
            }
            if (_lblEpdNumber != null)
            {
                _lblEpdNumber.Text = product.EpdNumber;
            }

            if (_lblPriceGroup != null)
            {
                // Collects the names of every price group that has a price matrix for this
                // product. Group IDs are de-duplicated and IDs with no matching group are skipped.
                // For example, matrices with groups 3, 3 and 7, where 7 is not found, show only
                // group 3's name. No matrices gives an empty label.
                var matrixes = BusinessLayer.GetPriceMatrices(new PriceMatrixQuery {ProductID = product.ID});
                var priceGroups = matrixes.Select(x => x.PriceGroupID)
                    .Distinct()
                    .Select(x => BusinessLayer.GetPriceGroupByID(x))
                    .Where(x => x != null)
                    .Select(x => x.Name)
                    .ToList();
                _lblPriceGroup.Text = string.Join(", ", priceGroups);
            }
            
            if (_lblSupplier != null)
            {
                // Cleared first, so a product without a supplier number does not keep the previous
                // product's supplier.
                _lblSupplier.Text = string.Empty;
                if (!string.IsNullOrEmpty(product.SupplierNumber))
                {
                    // The number and name are joined by a space. If no supplier is found, the name
                    // is null and the text ends with the number followed by a space.
                    _lblSupplier.Text = product.SupplierNumber + " " + BusinessLayer.GetSupplier(product.SupplierNumber)?.Name;
                }
            }
            
            if (_lblStcQty != null)
            {
                // Not awaited. The label is filled later, when the query completes.
                GetStockBalance(product.ID);
            }

            if (_image != null)
            {
                var imageSource = product?.ImageInfo?.LargeImage;
                // The image is hidden when the product has no large image, instead of keeping the
                // previous product's picture.
                _image.IsVisible = imageSource != null;
                _image.Source = imageSource;
            }
        }

        /// <summary>
        /// Sums the Quantity of every StockBalance returned for the product and shows the total. On
        /// failure, qty stays 0, so the label shows 0 in red, unless a newer request has already
        /// started.
        /// </summary>
        private async void GetStockBalance(string productId)
        {
            double qty = 0;
            // Takes this query's number before awaiting, so later Update calls can mark it stale.
            int request = ++_stockBalanceRequest;
            // Resets any red colour left by an earlier failed query.
            _lblStcQty.TextColor = Color.Default;
            try
            {
                using (var sync = new DataProvider())
                {
                    IList<StockBalance> stockBalances = await sync.GetStockBalance(productId: productId);
                    qty = stockBalances.Sum(x => x.Quantity);
                }
            }
            catch
            {
                if (request != _stockBalanceRequest) return;
                _lblStcQty.TextColor = Color.Red;
            }
            // If Update is called again quickly, an older query that finishes later is dropped so
            // it cannot overwrite the newer value.
            if (request != _stockBalanceRequest) return;
            _lblStcQty.Text = qty.ToString();
        }
    }
}
