/*
 * Builds an edit form for one product and hands the outcome back to a waiting caller through a
 * TaskCompletionSource. The constructor lays out a two-column grid of labeled entries, each bound
 * two-way to the same Product, so typing changes that object directly. When the
 * UpdateProductImages setting is on, a tappable image is added below the entries, and its action
 * sheet leads to a full view, camera capture, gallery pick or clearing. Save completes the task
 * with the product and pops the page; popping then tries to complete it with null, which only
 * takes effect if nothing completed it first.
 */
using System;
using System.Threading.Tasks;
using TorsaLin.Views;
using TorsaLin.Data.Objects;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class ProductEditPage : BaseView
    {
        private readonly Grid _gridEntry;
        private readonly Entry _enId, _enId1;
        private readonly Entry _enName;
        private readonly Entry _enPrice1;
        private readonly Entry _enInfo1;
        private readonly Entry _enInfo2;
        private readonly Entry _enInfo3;

        /// <summary>
        /// Created only when the image setting is on, so it stays null otherwise.
        /// </summary>
        private readonly Image _image;

        /// <summary>
        /// Completed with the edited product on save, with null on back or delete. Edits go
        /// straight into the bound Product through the two-way bindings, so the caller receives
        /// the same instance.
        /// </summary>
        private TaskCompletionSource<Product> tcs;
        /// <summary>
        /// The one instance every entry binds to and that save hands back.
        /// </summary>
        private Product _product;

        public ProductEditPage(TaskCompletionSource<Product> tcs, Product product, Action deleteCallback = null)
        {
            this.tcs = tcs;
            _product = product;
            var isNew = false;
            // With no product passed in, a blank one is created and marked new so its ID can be
            // typed.
            if (_product == null)
            {
                _product = new Product();
                isNew = true;
            }

            // Labels take the auto-sized first column, and entries stretch across the remaining
            // star-sized width.
            _gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 2,
                Padding = new Thickness(10),
                ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    }
            };

            // The Delete toolbar item exists only when the caller supplies a delete callback.
            if (deleteCallback != null)
            {
                ToolbarItems.Add(new ToolbarItem(T("Delete"), Icons.Toolbar.Delete,
                    () =>
                    {
                        // The callback runs before the page is popped; OnPopped then completes
                        // the task with null.
                        deleteCallback();
                        Navigation.PopAsync();
                    }));
            }
            ToolbarItems.Add(new ToolbarItem(T("Save"), Icons.Toolbar.Save, SaveAndClose));

            _enId = AddProductInfoToGrid(L10N.GetText("ProdID"));
            _enId.BindingContext = _product;
            _enId.SetBinding(Entry.TextProperty, binding: new Binding("ID", BindingMode.TwoWay));
            // The ID can be edited only for a new product; for an existing one it is shown
            // read-only.
            _enId.IsEnabled = isNew;

            _enId1 = AddProductInfoToGrid(L10N.GetText("ProdID1"));
            _enId1.BindingContext = _product;
            _enId1.SetBinding(Entry.TextProperty, binding: new Binding("ID1", BindingMode.TwoWay));

            _enName = AddProductInfoToGrid(L10N.GetText("ProdNm"));
            _enName.BindingContext = _product;
            _enName.SetBinding(Entry.TextProperty, binding: new Binding("Name", BindingMode.TwoWay));
            _enPrice1 = AddProductInfoToGrid(L10N.GetText("Pr1"));
            _enPrice1.BindingContext = _product;
            _enPrice1.SetBinding(Entry.TextProperty, binding: new Binding("Price1", BindingMode.TwoWay));

            _enInfo1 = AddProductInfoToGrid(L10N.GetText("PInf1"));
            _enInfo1.BindingContext = _product;
            _enInfo1.SetBinding(Entry.TextProperty, binding: new Binding("Info1", BindingMode.TwoWay));
            _enInfo2 = AddProductInfoToGrid(L10N.GetText("PInf2"));
            _enInfo2.BindingContext = _product;
            _enInfo2.SetBinding(Entry.TextProperty, binding: new Binding("Info2", BindingMode.TwoWay));
            _enInfo3 = AddProductInfoToGrid(L10N.GetText("PInf3"));
            _enInfo3.BindingContext = _product;
            _enInfo3.SetBinding(Entry.TextProperty, binding: new Binding("Info3", BindingMode.TwoWay));

            // The image section appears only when this configuration flag is true, and it defaults
            // to false.
            if (TerminalConfiguration.System.GetBoolean("UpdateProductImages", false))
            {
                _image = new Image { Aspect = Aspect.AspectFit, Margin = new Thickness(6) };
                _image.Source = _product.ImageInfo?.LargeImage;
                _image.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                                        {
                                            // The sheet returns the chosen button's text, so each
                                            // branch compares against the same translated strings;
                                            // cancel matches no branch and does nothing.
                                            var action = await DisplayActionSheet(T("SelectAction"),
                                                                                  T("cancel"), null,
                                                                                  T("ViewImage"), T("TakePhoto"),
                                                                                  T("PickFromGallary"), T("Delete"));

                                            if (action == T("ViewImage"))
                                            {
                                                // Viewing is skipped when the product has no large
                                                // image, so the modal page never gets a null source.
                                                if (_product?.ImageInfo?.LargeImage != null)
                                                {
                                                    await Navigation.PushModalAsync(new ImageViewPage(_product.ImageInfo.LargeImage));
                                                }
                                            }
                                            else if (action == T("TakePhoto"))
                                            {
                                                await Button2Clicked();
                                            }
                                            else if (action == T("PickFromGallary"))
                                            {
                                                await PickPhotoFromGallary();
                                            }
                                            else if (action == T("Delete"))
                                            {
                                                Delete();
                                            }
                                        })
                });

                // The count is read before the row is added, so it is the new row's index; after
                // the seven entries this puts the image in row 7.
                var lastRow = _gridEntry.RowDefinitions.Count;
                _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                _gridEntry.Children.Add(_image, 0, lastRow);
                // Spanning both columns lets the image use the full grid width instead of the
                // label column.
                Grid.SetColumnSpan(_image, 2);
            }

            ButtonGrid.IsVisible = true;
            ButtonGrid.ButtonCount = 1;
            ButtonGrid.Button1.Text = T("Save");
            // A second button for taking a picture is offered only when the product has no large
            // image yet.
            if (_product.ImageInfo?.LargeImage == null)
            {
                ButtonGrid.ButtonCount = 2;
                ButtonGrid.Button2.Text = T("TakePicture");
            }
            Content = new ScrollView { Content = _gridEntry };
        }

        /// <summary>
        /// Appends one row holding a label and an entry; the row index is the count before adding,
        /// so the first call uses row 0, the next row 1, and so on.
        /// </summary>
        Entry AddProductInfoToGrid(string label)
        {
            var lastRow = _gridEntry.RowDefinitions.Count;
            _gridEntry.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The empty text is only a starting value; the caller's binding then replaces it with
            // the product's property.
            var entry = new Entry { FontSize = FontSize.Medium, Text = string.Empty };
            _gridEntry.Children.Add(new Label
            {
                Text = label,
                FontSize = FontSize.Small,
                VerticalTextAlignment = TextAlignment.Center
            }, 0, lastRow);
            _gridEntry.Children.Add(entry, 1, lastRow);

            return entry;
        }

        protected async override Task Button1Clicked()
        {
            SaveAndClose();
            // Saving happens before the base handler runs, so the task is already completed by
            // then.
            await base.Button1Clicked();
        }

        protected async override Task Button2Clicked()
        {
            // The name is IMG_ followed by a fourteen-digit local timestamp from year down to
            // seconds, with a .jpg extension.
            var imageName = string.Format("IMG_{0}.jpg", DateTime.Now.ToString("yyyyMMddHHmmss"));

            MediaFile file = null;
            try
            {
                // The camera call makes a 150 wide thumbnail; a CameraNotFoundException shows an alert,
                // and other exceptions propagate to the caller.
                file = await Camera.TakePhotoAsync(desiredName: "EditProduct", name: imageName, thumbWidth: 150);
            }
            catch (CameraNotFoundException cex)
            {
                await DisplayAlert(T("error"), cex.Message, T("cancel"));
            }

            // Returns without change when the camera gave no file or when the image section was
            // never created.
            if (file == null || _image == null)
                return;

            // The captured photo is shown from its file path.
            _image.Source = file.Path;
        }


        private async Task PickPhotoFromGallary()
        {
            MediaFile file = null;
            try
            {
                file = await Camera.PickPhotoAsync(thumbWidth: 150);
            }
            catch (GallaryNotAvailableException gex)
            {
                await DisplayAlert(T("error"), gex.Message, T("cancel"));
            }

            // A missing gallery or a cancelled pick leaves the current image unchanged.
            if (file == null)
                return;

            _image.Source = file.Path;
        }

        /// <summary>
        /// Only the displayed image is cleared; the product's ImageInfo is not changed here.
        /// </summary>
        private void Delete()
        {
            _image.Source = null;
        }

        private void SaveAndClose()
        {
            // The first completion wins, so the null that OnPopped tries to set after this pop is
            // ignored and the caller receives the product.
            tcs.TrySetResult(_product);
            Navigation.PopAsync();
        }

        protected override void OnPopped()
        {
            // TrySetResult returns false instead of throwing when save already completed the task,
            // so a save result is never overwritten.
            tcs.TrySetResult(null);
        }
    }
}
