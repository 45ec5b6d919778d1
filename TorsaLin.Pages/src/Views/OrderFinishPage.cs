/*
 * A confirmation page for finishing an order, built from OrderFinishSettings: it can show a
 * delivery-type picker, a merged summary of the order lines, and a signature pad with an email
 * entry. The Yes button checks the picker and the signature, writes the chosen delivery type, the
 * email and the PNG signature bytes onto the passed order object, and pops the page only when
 * nothing is missing. No pops without accepting. OnPopped completes the caller's
 * TaskCompletionSource with the accepted flag, so the caller awaits that task for the outcome. The
 * order is only changed in memory; nothing here saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages.Elements;
using TorsaLin.Views;
using Xamarin.Forms;
using System.IO;
using SignaturePad.Forms;

namespace TorsaLin.Pages.Views
{
    class OrderFinishPage<TItemTemplate> : BaseView
        where TItemTemplate : OrderLineContextActionsViewCell
    {
        /// <summary>
        /// Owned by the caller and completed exactly once in OnPopped.
        /// </summary>
        private readonly TaskCompletionSource<bool> _tcs;
        /// <summary>
        /// Stays null unless settings.DeliveryType is set; the Yes handler uses that null check to
        /// skip delivery-type validation.
        /// </summary>
        private readonly Picker _cmbOrdDelTp;
        /// <summary>
        /// Entry i of this list is picker item i + 1, because picker item 0 is the "none selected"
        /// placeholder.
        /// </summary>
        private IList<OrderDeliveryType> _orderDeliveryTypes;
        /// <summary>
        /// Set to true only after the Yes handler finds no errors, so every other way of leaving
        /// the page reports false.
        /// </summary>
        private bool _accepted;
        /// <summary>
        /// This field and _signatureEmail exist only when settings.Signature is set; the Yes
        /// handler reads them only under that same flag.
        /// </summary>
        private readonly SignaturePadView _signaturePad;
        private readonly Entry _signatureEmail;

        public OrderFinishPage(Order order, OrderFinishSettings settings, TaskCompletionSource<bool> tcs)
        {
            _tcs = tcs;

            Title = settings.Title ?? T("Confirm");

            // Column 0 sizes to the labels and column 1 takes the rest; the summary list and the
            // signature box span both columns.
            var g = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                }
            };

            if (!String.IsNullOrWhiteSpace(settings.Message))
            {
                g.AddHeader(settings.Message);
                g.AddSpacer(7);
            }

            if (settings.DeliveryType)
            {
                _orderDeliveryTypes = BusinessLayer.GetOrderDeliveryType();

                _cmbOrdDelTp = new Picker
                {
                    Title = T("OrdDelTp"),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                // Item 0 is preselected, so an order whose delivery type ID matches no entry shows
                // "none selected"; if it matches the second type, index 2 is chosen.
                _cmbOrdDelTp.Items.Add(T("NoneSelected"));
                _cmbOrdDelTp.SelectedIndex = 0;

                foreach (var orderDeliveryType in _orderDeliveryTypes)
                {
                    _cmbOrdDelTp.Items.Add(orderDeliveryType.Name);

                    if (order.OrderDeliveryTypeID == orderDeliveryType.ID)
                        _cmbOrdDelTp.SelectedIndex = _cmbOrdDelTp.Items.Count - 1;
                }

                g.AddView("OrdDelTp", _cmbOrdDelTp);
            }

            if (settings.ShowSummary)
            {
                var summaryList = new ListView
                {
                    ItemTemplate = new DataTemplate(typeof(TItemTemplate)),
                    HasUnevenRows = true,
                };

                // Clearing the selection right away stops rows from staying highlighted, since the
                // summary is read-only.
                summaryList.ItemSelected += (s, e) => summaryList.SelectedItem = null;

                // Turns off the delete context action on every cell created from this template.
                summaryList.ItemTemplate.SetValue(OrderLineContextActionsViewCell.DeleteActionEnabledProperty, false);

                // Lines with the same product and option are merged into one row, for example two
                // lines of 3 and 2 units at prices 6 and 4 become one row of 5 units priced 10.
                // Product, unit, unit price and order are taken from the first line of each group.
                var items = BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.ProductName, OrderByDirection.Ascending)
                    .GroupBy(ol => new { ol.ProductID, ol.OrderLineOptionID })
                    .Select(ol => new OrderLine
                    {
                        ProductID = ol.Key.ProductID,
                        Product = ol.First().Product,

                        OrderLineOptionID = ol.Key.OrderLineOptionID,
                        OrderLineOption = ol.First().OrderLineOption,

                        UnitID = ol.First().UnitID,
                        OrderID = ol.First().OrderID,

                        Quantity = ol.Sum(x => x.Quantity),
                        Price = ol.First().Price,
                    });

                // The grouping is a deferred LINQ query, so it runs when the list enumerates its
                // ItemsSource.
                summaryList.ItemsSource = items;
                summaryList.Effects.Add(Effect.Resolve("Syvidex.NestedScrollEffect"));

                // The current row count is the index of the new bottom row, which gets a fixed
                // height of 240.
                var summaryRowIndex = g.RowDefinitions.Count();
                g.RowDefinitions.Add(new RowDefinition { Height = 240 });
                g.Children.Add(summaryList, 0, summaryRowIndex);

                Grid.SetColumnSpan(summaryList, g.ColumnDefinitions.Count());

            }

            if (settings.Signature)
            {
                _signaturePad = new SignaturePadView
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 150,
                    ClearText = T("Clear"),
                    ClearTextColor = Color.Red,
                    CaptionTextColor = Color.Transparent,
                    PromptTextColor = Color.Transparent,
                    SignatureLineColor = Color.Transparent,
                    StrokeColor = Color.Black,
                    StrokeWidth = 2
                };


                _signaturePad.ClearLabel.FontSize = FontSize.Medium;

                // The black StackLayout with padding 2 shows as a 2-unit border around the white
                // pad.
                var p = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = 2,
                    Margin = 0,
                    BackgroundColor = Color.Black,
                    Children = { _signaturePad }
                };

                var signatureRowIndex = g.RowDefinitions.Count();
                g.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                g.Children.Add(p, 0, signatureRowIndex);

                Grid.SetColumnSpan(p, g.ColumnDefinitions.Count());

                // Prefilled from the order, and copied back to it only when a signature has been
                // drawn.
                _signatureEmail = new Entry
                {
                    Text = order.ContactEMail,
                    Placeholder = T("Placeholder.Email"),
                    FontSize = FontSize.Normal
                };

                g.AddView(T("Placeholder.Email"), _signatureEmail);
            }

            Content = new ScrollView { Content = g };

            // Popping here leaves _accepted false, so the caller's task completes with false.
            var btnNo = new Button
            {
                Text = T("No"),
                Command = new Command(async () => await Navigation.PopAsync(false))
            };
            ButtonColor.Red(btnNo);
            ButtonBar.Add(btnNo);

            var btnYes = new Button
            {
                Text = T("Yes"),
                Command = new Command(async () =>
                {
                    var errors = new List<string>();

                    if (_cmbOrdDelTp != null)
                    {
                        var selectedOrderDeliveryTypeId = string.Empty;

                        var cmbOrderDeliveryTypeSelectedIndex = _cmbOrdDelTp.SelectedIndex;
                        // Index 0 (the placeholder) or -1 leaves the ID empty; index 2 maps to
                        // _orderDeliveryTypes[1].
                        if (cmbOrderDeliveryTypeSelectedIndex > 0 && cmbOrderDeliveryTypeSelectedIndex <= _orderDeliveryTypes.Count)
                            selectedOrderDeliveryTypeId = _orderDeliveryTypes[cmbOrderDeliveryTypeSelectedIndex - 1].ID;

                        // This is written before validation, so even a rejected attempt overwrites
                        // the order's delivery type, possibly with an empty string.
                        order.OrderDeliveryTypeID = selectedOrderDeliveryTypeId;

                        if (string.IsNullOrWhiteSpace(order.OrderDeliveryTypeID))
                            errors.Add(T("OrdDelTp"));
                    }

                    if (settings.Signature)
                    {
                        // No points means nothing was drawn on the pad.
                        if (!_signaturePad.Points.Any())
                        {
                            errors.Add(T("Text.MissingSignature"));
                        }
                        else
                        {
                            // The email and the signature are written even if the delivery type
                            // check above has already failed.
                            order.ContactEMail = _signatureEmail.Text;

                            // The PNG image stream is copied into a MemoryStream to get a byte
                            // array; both streams are disposed afterwards.
                            using (Stream stream = await _signaturePad.GetImageStreamAsync(SignatureImageFormat.Png))
                            using (var ms = new MemoryStream())
                            {
                                await stream.CopyToAsync(ms);

                                order.Signature = ms.ToArray();
                            }
                        }
                    }

                    // The page is left only when no check failed; otherwise it stays open and
                    // shows the errors.
                    if (!errors.Any())
                    {
                        _accepted = true;
                        await Navigation.PopAsync(false);
                        return;
                    }

                    // With two errors the message is the header line followed by "* first" and "*
                    // second", each on its own line.
                    var msg = T("FieldsError") + Environment.NewLine;
                    msg += "* " + string.Join(Environment.NewLine + "* ", errors);

                    await DisplayAlert(T("Error"), msg, T("Ok"));
                })
            };

            ButtonColor.Green(btnYes);
            ButtonBar.Add(btnYes);
        }

        protected override void OnPopped()
        {
            // SetResult throws if the task is already complete, so this relies on the page being
            // popped only once.
            _tcs.SetResult(_accepted);
        }
    }
}
