/*
 * Tests the order list and order line pages through small subclasses that record what the pages
 * ask of them. The list test covers opening, creating and deleting orders, template orders, and
 * sending a closed order to the server. The lines test adds scanned products, deletes a line and
 * finishes the order, which needs a signature. Helpers build orders with one line, trigger context
 * actions and filters, and read a list's rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Newtonsoft.Json.Linq;
using SignaturePad.Forms;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.Pages;
using TorsaLin.Pages.Elements;
using TorsaLin.Pages.Views;
using Xamarin.Forms;
using Xunit;
using static BrinoRix.Tests.Pages.PagesHost;

namespace BrinoRix.Tests.Pages
{
    [Collection(TestApp.Name)]
    public class OrderPagesTests
    {
        /// <summary>The shortest caller's order list: it notes what the page asks of it.</summary>
        class Orders : OrderListPage<OrderTemplateCell>
        {
            public List<string> Done { get; } = new List<string>();
            /// <summary>
            /// Shows sale orders and, through EnableTemplateOrders, the template order pages too.
            /// </summary>
            public Orders() : base(OrderType.Sale) { }
            protected override bool EnableTemplateOrders => true;
            protected override void OnOrderSelected(Order order) => Done.Add("open " + order.Reference);
            protected override void OnCreateOrder() => Done.Add("new");
            protected override void OnCreateTemplateOrder() => Done.Add("new template");
            protected override void OnTemplateOrderEdit(Order template) => Done.Add("edit " + template.Reference);
            protected override void OnCreateOrderFromTemplate(Order template) => Done.Add("from " + template.Reference);
        }

        public class LineCell : OrderLineContextActionsViewCell { }

        /// <summary>The shortest caller's order lines: a picked product becomes a line.</summary>
        class Lines : OrderLineListPage<LineCell>
        {
            private readonly Order _order;
            public List<string> Done { get; } = new List<string>();
            /// <summary>
            /// The finish settings decide what the finish page demands, here a signature.
            /// </summary>
            public Lines(Order order, OrderFinishSettings finish) { _order = order; FinishSettings = finish; }
            protected override Order Order => _order;
            protected override void OnProductSelected(Product product, global::Syvidex.Barcodes.BarcodeData barcodedata)
            {
                // Each picked product becomes a line of quantity 1 at its first price, or 0 when
                // it has none, and the list reloads to show it.
                BusinessLayer.AddOrderLine(new OrderLine { OrderID = _order.ID, ProductID = product.ID, Quantity = 1, Price = product.Price1 ?? 0 });
                UpdateLinesListView();
            }
            protected override void OnOrderLineSelected(OrderLine line) => Done.Add("open " + line.ProductID);
            protected override void OnFinishOrder() => Done.Add("finished");
        }

        /// <summary>
        /// Every order made here gets one line of product 1001 at 89.
        /// </summary>
        static Order AddOrder(string reference, OrderStatus status)
        {
            var order = new Order(OrderType.Sale) { Reference = reference, OrderStatus = status };
            BusinessLayer.AddOrder(order);
            BusinessLayer.AddOrderLine(new OrderLine { OrderID = order.ID, ProductID = "1001", Quantity = 1, Price = 89 });
            return order;
        }

        /// <summary>
        /// Each row has one context action, which is activated directly.
        /// </summary>
        static void Delete(ListView list, int row) => ((IMenuItemController)list.TemplatedItems[row].ContextActions.Single()).Activate();

        static void Filter(PagesHost host, Page page, string item)
        {
            // Choice answers the action sheet that tapping the filter opens.
            host.Choice = item;
            Find<FilterPicker>(page).Single().GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);
        }

        /// <summary>
        /// A list with no items source yet reads as no rows.
        /// </summary>
        static IList<Order> Rows(Page page) => List(page).ItemsSource?.Cast<Order>().ToList() ?? new List<Order>();

        [Fact]
        public async Task OrderList_OpensCreatesAndDeletesOrders_WorksWithTemplates_AndSendsClosedOrders()
        {
            using (var host = await Start())
            {
                AddOrder("A", OrderStatus.New);
                AddOrder("B", OrderStatus.New);
                var closed = AddOrder("C", OrderStatus.Closed);
                AddOrder("T", OrderStatus.Template);
                var page = await host.Show(new Orders());
                // Only A and B show at first: the closed order and the template are not active.
                await Until(() => Rows(page).Count == 2);
                // Each filter name carries its count: two active, one not sent (C), none sent.
                Assert.Equal(new[] { "ActiveOrders 2", "NotSentOrFailedOrders 1", "SentOrders 0" }, Find<FilterPicker>(page).Single().ItemsSource);

                TapRow(List(page), x => ((Order)x).Reference == "A");
                // Each Choice answers the sheet the New button opens: first a plain new order,
                // then one from a template.
                host.Choice = "New";
                Tap(page, "New");
                host.Choice = "FromTemplateOrder";
                Tap(page, "New");
                await Until(() => host.Top is TemplateOrderListPage);
                await Until(() => Rows(host.Top).Count == 1);
                TapRow(List(host.Top), x => true);
                host.Back();
                Assert.Equal(new[] { "open A", "new", "from T" }, page.Done);

                host.Choice = "TemplateOrders";
                Menu(page, "Menu");
                await Until(() => host.Top is TemplateOrderListPage);
                var templates = host.Top;
                await Until(() => Rows(templates).Count == 1);
                Tap(templates, "New");
                TapRow(List(templates), x => true);
                Delete(List(templates), 0);
                await Until(() => Rows(templates).Count == 0);
                host.Back();
                // Skip(3) passes the three earlier entries. This template list reports its New and
                // row tap, and its delete removes T.
                Assert.Equal(new[] { "new template", "edit T" }, page.Done.Skip(3));

                await Until(() => Rows(page).Count == 2);
                Delete(List(page), 0);
                await Until(() => Rows(page).Count == 1);
                // One active order is left, and the filter name counts it.
                Assert.Equal("ActiveOrders 1", Find<FilterPicker>(page).Single().ItemsSource[0]);

                Filter(host, page, "NotSentOrFailedOrders 1");
                await Until(() => Rows(page).SingleOrDefault()?.Reference == "C");
                // Sends C. The sync page's first button turns on once the send is over, and Ok
                // returns to an empty list.
                Tap(page, "SendAll");
                await Until(() => host.Top.GetType().Name == "OrderSyncPage");
                var sync = (global::TorsaLin.Views.BaseView)host.Top;
                await Until(() => sync.ButtonGrid.Button1.IsEnabled);
                Tap(sync, "Ok");
                await Until(() => host.Top == page && Rows(page).Count == 0);
                var sent = ((JArray)(await host.App.State())["Orders"]).Single();
                Assert.Equal("C", (string)sent["Order"]["Reference"]);
                // The stored order takes the server's ID as its external ID and is marked Sent, so
                // the filter counts one sent order.
                Assert.Equal(((string)sent["ID"], SynchronizeStatus.Sent), (BusinessLayer.GetOrderByID(closed.ID).ExternalID, BusinessLayer.GetOrderByID(closed.ID).SynchronizeStatus));
                Assert.Equal("SentOrders 1", Find<FilterPicker>(page).Single().ItemsSource[2]);
            }
        }

        [Fact]
        public async Task OrderLines_AddAScannedProduct_DeleteALine_AndFinishOnlyWithASignature()
        {
            using (var host = await Start())
            {
                var order = new Order(OrderType.Sale) { Reference = "L" };
                BusinessLayer.AddOrder(order);
                var page = await host.Show(new Lines(order, new OrderFinishSettings { Signature = true, ShowSummary = true }));
                // Each load of the lines ends with their sum; a load that ends late would show an older list, so one scan at a time.
                await Until(() => Find<Label>(page).Any(x => x.Text == "SumQty: 0"));
                Scan("7038010000010");
                // Each accepted scan adds one line, raising the sum by one.
                await Until(() => Find<Label>(page).Any(x => x.Text == "SumQty: 1"));
                Scan("1001");
                await Until(() => Find<Label>(page).Any(x => x.Text == "SumQty: 2"));
                Scan("9999");
                // An unknown code only raises an alert, and the two lines stay.
                Assert.Equal("ProductNotFound (9999)", await host.UntilAlert(1));
                Assert.Equal(2, List(page).ItemsSource.Cast<OrderLine>().Count());
                // Deleting first asks for confirmation, which Answer accepts.
                TapRow(List(page), x => true);
                Delete(List(page), 0);
                await Until(() => List(page).ItemsSource.Cast<OrderLine>().Count() == 1);
                Assert.Equal("ConfirmDeleteElement (1001)", await host.UntilAlert(2));

                Tap(page, "Finish");
                await Until(() => host.Top != page);
                var finish = host.Top;
                Assert.Equal("1001", ((OrderLine)List(finish).ItemsSource.Cast<object>().Single()).ProductID);
                Tap(finish, "Yes");
                // With a signature required, Yes is refused until something is drawn on the pad.
                Assert.Contains("MissingSignature", await host.UntilAlert(3));
                Find<SignaturePadView>(finish).Single().AddStroke(new[] { new Point(1, 1), new Point(9, 9) });
                Tap(finish, "Yes");
                await Until(() => page.Done.Contains("finished"));
                // The drawn signature is kept on the order.
                Assert.NotEmpty(order.Signature);

                Tap(page, "Finish");
                await Until(() => host.Top != page);
                var lines = List(page).ItemsSource;
                // No leaves the order unfinished, so nothing new is recorded.
                Tap(host.Top, "No");
                // The page loads its lines again on appearing: let that finish before the test app goes.
                await Until(() => host.Top == page && List(page).ItemsSource != lines);
                Assert.Equal(new[] { "open 1001", "finished" }, page.Done);
            }
        }
    }
}
