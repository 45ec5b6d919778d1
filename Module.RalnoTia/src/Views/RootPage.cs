/*
 * Builds a page that redeems vouchers and tickets for one customer by scanning their barcodes. The
 * customer comes from the current user's customer list or from the configured customer ID, and
 * several customers lead to a pick list. For each scan, the serial's five-character prefix sets
 * which scan and print operation IDs apply. The page then loads the serial's barcode transactions
 * and rejects the scan if it was already redeemed, was never issued, or has expired. Otherwise it
 * raises the on-screen count and sum and queues a scan transaction. The shared IsBusy flag lets
 * only one barcode be processed at a time.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Xamarin.Forms;

using TorsaLin;
using TorsaLin.Views;
using TorsaLin.ViewModels;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Barcode;
using TorsaLin.Helpers;

using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;
using Transaction = SolviTo.Business.Models.Transaction;
using TransactionType = SolviTo.Business.TransactionType;

namespace Module.RalnoTia.Views
{
    class RootPage : BaseView
    {
        /// <summary>
        /// Operation IDs are matched against Transaction.Operation.ID: the print IDs identify the
        /// transaction that issued a voucher, and the scan IDs mark it as redeemed.
        /// </summary>
        const string OPERATION_ID_MEAL_VOUCHER_PRINT_BATCH = "Meal Voucher Print Batch";
        const string OPERATION_ID_MEAL_VOUCHER_PRINT = "Meal Voucher Print";
        const string OPERATION_ID_MEAL_VOUCHER_PRINT_COMPENSATION = "Meal Voucher Print Compensatio";
        const string OPERATION_ID_MEAL_VOUCHER_SCAN = "Meal Voucher Scan";

        const string OPERATION_ID_AIRPORT_EXPRESS_TICKET_PRINT = "Airport Express Ticket Print";
        const string OPERATION_ID_AIRPORT_EXPRESS_TICKET_SCAN = "Airport Express Ticket Scan";
        const string OPERATION_ID_AIRPORT_BUS_TICKET_PRINT = "Airport Bus Ticket Print";
        const string OPERATION_ID_AIRPORT_BUS_TICKET_SCAN = "Airport Bus Ticket Scan";

        /// <summary>
        /// These are running totals for the customer now shown. ShowCustomer sets them back to
        /// zero, and each accepted scan adds to them.
        /// </summary>
        int _scans = 0;
        double _sum = 0.0;
        Customer _customer;
        /// <summary>
        /// Only filled in Credentials mode and null otherwise, so later checks use ?. on it.
        /// </summary>
        readonly IList<Customer> _customers;
        /// <summary>
        /// IsBusy drives the activity indicator through the binding context and also blocks
        /// re-entry into OnBarcodeEvent.
        /// </summary>
        readonly IsBusyViewModel _model = new IsBusyViewModel { Title = Module.Current.Title };
        readonly Label _lblScans = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Medium, Text = "0" };
        readonly Label _lblSum = new Label { VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Medium, Text = "0" };

        public RootPage()
        {
            BindingContext = _model;

            _scans = 0;
            _sum = 0.0;

            _lblScans.Text = _scans.ToString();
            _lblSum.Text = _sum.ToString("F2", CultureInfo.InvariantCulture);

            var configuration = (TorsaLin.Helpers.Settings.AppConfiguration as SolviToConfiguration);

            // In Credentials mode the current user's customers are loaded. Exactly one is picked
            // at once, more than one shows a list, and none falls through to the error message.
            if (configuration.UserMode == UserMode.Credentials)
            {
                _customers = BusinessLayer.GetCustomers(new CustomerQuery { LimitToCurrentUser = true });
                if (_customers.Count == 1)
                {
                    _customer = _customers[0];
                }
            }
            else
            {
                // In other modes the single customer is looked up by the "CustomerID" setting.
                _customer = BusinessLayer.GetCustomer(Module.Current.Configuration.GetString("CustomerID", ""));
            }

            // Checked in this order: a known customer shows the scan view, otherwise several
            // candidates show the chooser, otherwise a red error label replaces the content.
            if (_customer != null)
            {
                ShowCustomer();
            }
            else if (_customers?.Count > 1)
            {
                ChooseCustomer();
            }
            else
            {
                string message = null;
                // The message names the user in Credentials mode and the configured customer ID
                // otherwise, matching where the lookup came from.
                if (configuration.UserMode == UserMode.Credentials)
                {
                    message = string.Format("Customer information is missing for the current user {0}", configuration.UserName);
                }
                else
                {
                    message = string.Format("Data is missing for customer #{0}", Module.Current.Configuration.GetString("CustomerID", ""));
                }

                Content = new StackLayout
                {
                    Padding = 10,
                    Margin = 0,
                    Children = {
                        new Label { FontSize = FontSize.Large, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start, TextColor = Color.Red, Text = message }
                    }
                };
            }
        }

        /// <summary>
        /// A tap on a row goes to OnCustomerTapped, which sets _customer and swaps this list for
        /// the scan view.
        /// </summary>
        private void ChooseCustomer()
        {
            var list = new ListView()
            {
                ItemTemplate = new DataTemplate(typeof(CustomerCell)),
                HasUnevenRows = true,
                ItemsSource = _customers
            };

            list.ItemTapped += OnCustomerTapped;

            Content = new StackLayout
            {
                Children = { list }
            };
        }

        /// <summary>
        /// Replaces the page content with the customer name, the scan count and sum rows, and a
        /// busy indicator, and adds a Scan button to the button bar.
        /// </summary>
        void ShowCustomer()
        {
            var layout = new StackLayout();

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            layout.Children.Add(grid);

            grid.AddHeader(_customer.Name);
            grid.AddSpacer(7);

            grid.AddInfo("Scan voucher");
            grid.AddSpacer(7);

            _scans = 0;
            // Each row is appended first, so RowDefinitions.Count - 1 is that new row's index: the
            // caption goes in column 0 and the live label in column 1.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(new Label { Text = "Scans", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Medium }, 0, grid.RowDefinitions.Count - 1);
            grid.Children.Add(_lblScans, 1, grid.RowDefinitions.Count - 1);

            _sum = 0.0;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(new Label { Text = "Sum", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Medium }, 0, grid.RowDefinitions.Count - 1);
            grid.Children.Add(_lblSum, 1, grid.RowDefinitions.Count - 1);

            var indicator = new ActivityIndicator();

            // Both bindings point at IsBusy, so the indicator only shows and spins while a barcode
            // is being processed.
            indicator.SetBinding(IsVisibleProperty, "IsBusy");
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

            layout.Children.Add(indicator);

            Content = layout;

            var scanButton = new Button
            {
                Text = T("Scan"),
                Command = new Command(async () =>
                {
                    // A null result from the camera scanner is ignored, and otherwise the code
                    // goes through the same handler as other barcode events.
                    var code = await BarcodeScanner.Scan(Navigation);
                    if (code != null)
                    {
                        await OnBarcodeEvent(new Barcode { BarcodeData = code });
                    }
                })
            };

            scanButton.Blue();
            ButtonBar.Add(scanButton);
        }

        protected async override Task OnBarcodeEvent(Barcode barcode)
        {
            // Scans that arrive before a customer is chosen are dropped silently.
            if (_customer == null)
            {
                return;
            }

            // A second barcode that arrives while one is still being checked is dropped. The flag
            // is set before the first await and cleared in finally.
            if (_model.IsBusy)
            {
                return;
            }
            try
            {
                _model.IsBusy = true;

                // The serial is the text before the first ';' or ','. Example: "SASMV123;x" gives
                // serial "SASMV123" and prefix "SASMV". Math.Min keeps Substring in range for
                // serials under five characters, which then fall to the default case.
                var fields = barcode.BarcodeData.Split(';', ',');

                var scanOperation = string.Empty;

                var serial = fields[0];
                var prefix = serial.Substring(0, Math.Min(serial.Length, 5));
                
                // Chosen per prefix so that only print operations of the matching voucher kind
                // count as proof of issue. Meal vouchers accept any of three print operations.
                Func<Transaction, bool> printOperationPredicate;

                switch (prefix)
                {
                    case "SASMV":
                        scanOperation = OPERATION_ID_MEAL_VOUCHER_SCAN;
                        printOperationPredicate = x =>
                            (x.Operation?.ID == OPERATION_ID_MEAL_VOUCHER_PRINT) ||
                            (x.Operation?.ID == OPERATION_ID_MEAL_VOUCHER_PRINT_BATCH) ||
                            (x.Operation?.ID == OPERATION_ID_MEAL_VOUCHER_PRINT_COMPENSATION);
                        break;
                    case "SASFT":
                        scanOperation = OPERATION_ID_AIRPORT_EXPRESS_TICKET_SCAN;
                        printOperationPredicate = x => (x.Operation?.ID == OPERATION_ID_AIRPORT_EXPRESS_TICKET_PRINT);
                        break;
                    case "SASFB":
                        scanOperation = OPERATION_ID_AIRPORT_BUS_TICKET_SCAN;
                        printOperationPredicate = x => (x.Operation?.ID == OPERATION_ID_AIRPORT_BUS_TICKET_PRINT);
                        break;
                    default:
                        await DisplayAlert(T("Title.Error message"), $"QR did not contain a valid voucher", T("Button.Ok"));
                        return;
                }
                
                // Every barcode transaction for this serial is fetched once, and both the
                // earlier-scan check and the issue check search this one list.
                var transactions = await Module.Current.BusinessProvider.GetTransactionList(new TransactionListFilter
                {
                    Type = TransactionType.Barcode,
                    Serial = serial,
                });

                var voucherScan = transactions.FirstOrDefault(x => x.Operation?.ID == scanOperation);
                var voucherGiven = transactions.FirstOrDefault(printOperationPredicate);

                // The already-scanned check comes before the issue and expiry checks, so a
                // redeemed voucher always reports "already scanned".
                if (voucherScan != null)
                {
                    await DisplayAlert(T("Title.Error message"), "Voucher already scanned", T("Button.Ok"));
                    return;
                }

                if (voucherGiven != null)
                { 
                    // Validity ends "Valid.Hours" (default 18) after the issuing transaction's
                    // DurabilityDate. Example: DurabilityDate 08:00 gives 02:00 next day, so a
                    // scan at 03:00 is rejected. The comparison uses local DateTime.Now.
                    var voucherEndDate = voucherGiven.DurabilityDate.Value.AddHours(Module.Current.Configuration.GetInteger("Valid.Hours", 18));
                
                    if (voucherEndDate < DateTime.Now)
                    {
                        await DisplayAlert(T("Title.Error message"), $"Unable to process. Voucher was valid until {voucherEndDate.ToString("yyyy'.'MM'.'dd HH'.'mm")}.", T("Button.Ok"));
                        return;
                    }
                    
                    // Counters are updated as soon as the scan is accepted. The transaction is
                    // handed to the queue without awaiting it.
                    _scans++;
                    _lblScans.Text = _scans.ToString();

                    // A missing price adds 0 to the sum, but the queued transaction carries Price
                    // as it stands, which may be null.
                    _sum += voucherGiven.Price ?? 0;
                    _lblSum.Text = _sum.ToString("F2", CultureInfo.InvariantCulture);

                    // The queued scan records this serial under the scan operation, with the
                    // chosen customer as actor and the issuing transaction's price. A later scan
                    // of the same serial then finds it as voucherScan.
                    Module.Current.TransactionManager.Queue(new Transaction
                    {
                        Type = TransactionType.Barcode,
                        Operation = new Operation { ID = scanOperation },
                        Serial = serial,
                        Actor = new Actor { ID = int.Parse(_customer.ID), Name = _customer.Name },
                        Price = voucherGiven.Price
                    });

                    return;
                }
                
                // Reached when no transaction for the serial matches the prefix's print
                // operations, so the voucher was never issued.
                await DisplayAlert(T("Title.Error message"), "QR did not contain a valid voucher (serial)", T("Button.Ok"));
            }
            catch (Exception ex)
            {
                // Any failure, from the lookup, parsing or queueing, is shown as an alert instead
                // of being passed on.
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
            finally
            {
                // Runs on every path, including the early returns after alerts, so scanning is
                // never left blocked.
                _model.IsBusy = false;
            }
        }

        private void OnCustomerTapped(object s, ItemTappedEventArgs e)
        {
            // A tapped item that is not a Customer leaves the list in place.
            _customer = e.Item as Customer;
            if (_customer != null)
            {
                ShowCustomer();
            }
        }

        /// <summary>
        /// List rows show the customer ID as the main text and the name as the detail line.
        /// </summary>
        class CustomerCell : TextCell
        {
            public CustomerCell()
            {
                this.SetBinding(TextCell.TextProperty, "ID");
                this.SetBinding(TextCell.DetailProperty, "Name");
                this.SetValue(TextCell.TextColorProperty, Color.Black);
            }
        }
    }
}
