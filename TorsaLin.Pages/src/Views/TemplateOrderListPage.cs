/*
 * Lists template orders of one order type, reloading them on the thread pool each time the page
 * appears and showing a row count in the footer. Tapping a row hands its Order to OnOrderSelected,
 * and each row's Delete action asks for confirmation, deletes through BusinessLayer and reloads.
 * The optional New button runs OnCreateOrder. Both callbacks are public fields invoked without a
 * check, so the caller assigns them before the user can tap.
 */
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages.Elements;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class TemplateOrderListPage : BaseView
    {
        readonly OrderQuery _orderQuery;
        readonly ListView _listViewOrders;
        readonly Label _lblFooter;
        private readonly Command _onCreateOrder;
        private readonly Button _btn;

        public Action<Order> OnOrderSelected;
        public Action OnCreateOrder;

        public TemplateOrderListPage(OrderType orderType, bool allowCreateNew = true)
        {
            Title = T("Title.Template orders");
            // Only orders of the given type in Template status are queried.
            _orderQuery = new OrderQuery(orderType) { OrderStatus = OrderStatus.Template };

            // The lambda reads OnCreateOrder at click time, so it can be assigned after
            // construction.
            _onCreateOrder = new Command(() => OnCreateOrder());

            StackLayout mainLayout = new StackLayout { Padding = 0, Spacing = 0 };

            // Orderheader, OrderLines
            _listViewOrders = new ListView();
            // OrderTemplateCell inherits the Delete action, which reaches OnDelete through the
            // ContextActionsBinding set as this list's binding context below.
            _listViewOrders.ItemTemplate = new DataTemplate(typeof(OrderTemplateCell));
            _listViewOrders.HasUnevenRows = true;
            _listViewOrders.ItemTapped += (s, e) =>
            {
                Order item = e.Item as Order;
                if (item != null)
                    OnOrderSelected(item);
                _listViewOrders.SelectedItem = null;
            };

            _listViewOrders.BindingContext = new ContextActionsBinding
            {
                OnDelete = new Command(async (e) =>
                {
                    Order order = e as Order;
                    if (await DisplayAlert(T("Confirm"), T("ConfirmDeleteElement"), T("Yes"), T("No")))
                    {
                        // The list is reloaded only after the user confirms and the delete call
                        // returns.
                        BusinessLayer.DeleteOrder(order);
                        UpdateGui();
                    }
                })
            };

            mainLayout.Children.Add(_listViewOrders);

            mainLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                Color = Color.FromHex("CCCCCC")
            });


            _lblFooter = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = 3
            };

            mainLayout.Children.Add(_lblFooter);
            Content = mainLayout;

            // When false no button is added, so this page never invokes OnCreateOrder.
            if (allowCreateNew)
            {
                _btn = new Button { Text = T("New"), Command = _onCreateOrder };
                ButtonColor.Green(_btn);
                ButtonBar.Add(_btn);
            }

        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is refreshed each time the page is shown again, not only on first display.
            UpdateGui();
        }

        private async void UpdateGui()
        {
            // ItemsSource is replaced with a new list rather than updated in place.
            IList<Order> orders = await Task.Run(() => BusinessLayer.GetOrders(_orderQuery, 0, 0));
            _listViewOrders.ItemsSource = orders;
            _lblFooter.Text = $"{T("RowCount")}: {orders.Count}";
        }
    }

    /// <summary>
    /// Row template with order name above customer name on the left and order date on the right;
    /// the Delete context action comes from OrderContextActionsViewCell.
    /// </summary>
    public class OrderTemplateCell : OrderContextActionsViewCell
    {
        public OrderTemplateCell()
        {
            var labelDate = new Label
            {
                FontSize = FontSize.Small,
                WidthRequest = 90
            };
            // The "d" format shows OrderDate as a short date in the current culture.
            labelDate.SetBinding(Label.TextProperty, new Binding(nameof(Order.OrderDate), stringFormat: "{0:d}"));

            var labelOrderName = new Label
            {
                FontSize = FontSize.Medium,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            labelOrderName.SetBinding(Label.TextProperty, nameof(Order.OrderName));

            var labelCustomerName = new Label
            {
                FontSize = FontSize.Small,
                FontAttributes = FontAttributes.Bold
            };
            // The path reaches through the order's Customer to its Name.
            labelCustomerName.SetBinding(Label.TextProperty, $"{nameof(Order.Customer)}.Name");

            var layoutTextNo = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                        labelOrderName,
                        labelCustomerName
                    }
            };

            var layoutTextDate = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children = { labelDate }
            };

            var StackCell = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(10, 3, 10, 3),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                    {
                        layoutTextNo,
                        layoutTextDate
                    }
            };

            View = StackCell;
        }
    }
}
