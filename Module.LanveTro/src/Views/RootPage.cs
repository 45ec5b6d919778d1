/*
 * Page that prints bus tickets and queues a sales transaction for each one. The constructor reads
 * the department, product, price and default copy count from the module configuration and wires up
 * the print service. Print checks its inputs, then for each copy takes a new counter value, builds
 * the serial, prints the ticket and queues a transaction. The first failure stops the loop, and
 * tickets already printed keep their queued transactions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRIRIVO.Common.Print;
using SolviTo.Business;
using Syvidex;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using Xamarin.Forms;

namespace Module.LanveTro.Views
{
    /// <summary>
    /// Prints the configured product (ProductID, priced for PriceGroupID) as bus tickets, one
    /// counter serial and one queued transaction per copy.
    /// </summary>
    class RootPage : TorsaLin.Views.BaseView<RootPageViewModel>
    {
        const string OPERATION_ID_AIRPORT_BUS_TICKET_PRINT = "Airport Bus Ticket Print";
        const string SERIAL_PREFIX = "SASFB";

        private readonly TorsaLin.Data.Objects.Department _department;
        private readonly TorsaLin.Data.Objects.Product _product;
        private readonly IPrintService _printService;
        private readonly ExtendedEntry _txtCopies;

        public RootPage()
        {
            Model.Title = Module.Current.Title;

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 5,
                Padding = 10,
                ColumnDefinitions = {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            // The IDs come from module configuration as strings; an unknown department leaves only
            // " ()" in the info line, and its null fields are passed on to the report.
            _department = BusinessLayer.GetDepartmentByID(Module.Current.Configuration.GetString("DepartmentID", ""));
            grid.AddInfo("Airport", $"{_department?.Name} ({_department?.Info1})");

            _product = BusinessLayer.GetProductByID(Module.Current.Configuration.GetString("ProductID", ""));
            // The price is that of the first price-matrix row for this product and price group, or
            // null if there is none.
            if (_product != null)
                _product.Price1 = BusinessLayer.GetPriceMatrices(new PriceMatrixQuery { ProductID = _product.ID, PriceGroupID = Module.Current.Configuration.GetString("PriceGroupID", "") }).FirstOrDefault()?.Price1;
            grid.AddInfo("Product", $"{_product?.Name} {_product?.Price1}");

            _txtCopies = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric, Text = Module.Current.Configuration.GetString("Copies", "1") };
            // Editing is disabled while the page model is busy printing.
            _txtCopies.SetBinding(IsEnabledProperty, "IsBusy", converter: new NegateBooleanConverter());
            grid.AddView("Copies", _txtCopies);

            // DepartmentID limits the printers offered; with 0 all printers are listed.
            _printService = new PrintService<Module>(this, Module.Current.BusinessProvider) { DepartmentID = Module.Current.Configuration.GetInteger("DepartmentID", 0) };
            grid.AddView(new PrintServiceInfo(_printService));

            var status = grid.AddInfo("");
            status.SetBinding(Label.TextProperty, "Status");
            var progress = new ProgressBar();
            progress.SetBinding(ProgressBar.ProgressProperty, "Progress");
            grid.AddView(progress);

            Content = grid;

            // IsBusy is cleared after Print returns, which always happens because Print handles
            // its own errors.
            ButtonBar.Add(new Button { Text = "Print", Command = new Command(async () => { Model.IsBusy = true; await Print(); Model.IsBusy = false; }) }, TorsaLin.ButtonColor.Color.Blue);
            ToolbarItems.Add(new ToolbarItem(T("Select printer"), null, async () => await _printService.SelectPrinter()));
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Runs each time the page appears, restoring the saved printer; a failed lookup of
                // a network printer is shown as an alert.
                await _printService.Initialize();
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
        }

        private async Task Print()
        {
            var copies = _txtCopies.Text.ToInt32();
            // Checks are made in the order printer, product, copies, and only the first missing
            // item is reported.
            if (_printService.Printer == null || _product == null || copies <= 0)
            {
                await DisplayAlert(T("Title.Error message"), _printService.Printer == null ? "No printer selected" : _product == null ? "Product not found" : T("Text.Copies is missing"), T("Button.Ok"));
                return;
            }

            var date = DateTime.Now;
            var parameters = new PrintLabelReportParameters
            {
                ReportID = Module.Current.Configuration.GetInteger(_printService.IsPrinterLocal ? "Local.ReportID" : "Remote.ReportID", 0)
            };
            parameters.CustomParameters.Add("AIRPORT", _department?.Name);
            parameters.CustomParameters.Add("AIRPORTCODE", _department?.Info1);
            parameters.CustomParameters.Add("CURRENCY", _department?.Country?.Currency);
            parameters.CustomParameters.Add("PRODUCT", _product.Name);
            parameters.CustomParameters.Add("DATE1", date.ToString("yyyy-MM-dd"));
            // An empty price gives an empty PRICE value; otherwise it is formatted with two
            // decimals.
            parameters.CustomParameters.Add("PRICE", $"{_product.Price1?.ToString("F2")}");

            try
            {
                for (var copy = 1; copy <= copies; copy++)
                {
                    // Progress is set before the copy is printed: with 4 copies it shows 0.25
                    // while the first is printing.
                    Model.Progress = (double)copy / copies;
                    Model.Status = $"Printing ticket {copy} of {copies}";

                    var counter = await Module.Current.BusinessProvider.GetCounter(SERIAL_PREFIX);
                    // The counter is padded to 12 digits before GetCheckSum; a counter of 42
                    // becomes "000000000042", and SERIAL_PREFIX is put in front of the result.
                    var serial = SERIAL_PREFIX + Syvidex.Barcodes.Barcode.GetCheckSum(counter.ToString().PadLeft(12, '0'));
                    // The same parameters object is reused for every copy, and only the serial is
                    // replaced each time.
                    parameters.CustomParameters[SERIAL_PREFIX] = serial;

                    await _printService.Print(parameters);

                    // Queued only after the print call returned, so a failed print queues nothing
                    // for that copy. All copies share the same time, and their validity ends
                    // "Valid.Hours" later (24 by default).
                    Module.Current.TransactionManager.Queue(new SolviTo.Business.Models.Transaction
                    {
                        Type = SolviTo.Business.TransactionType.Barcode,
                        Time = date,
                        DurabilityDate = date.AddHours(Module.Current.Configuration.GetInteger("Valid.Hours", 24)),
                        Product = new SolviTo.Business.Models.Product { ID = _product.ID, Name = _product.Name },
                        Quantity = 1,
                        Price = _product.Price1,
                        Department = new SolviTo.Business.Models.Department { ID = Module.Current.Configuration.GetInteger("DepartmentID", 0) },
                        Serial = serial,
                        Operation = new SolviTo.Business.Models.Operation { ID = OPERATION_ID_AIRPORT_BUS_TICKET_PRINT }
                    });
                }
                Model.Status = "Finished";
            }
            catch (Exception ex)
            {
                await DisplayAlert(T("Title.Error message"), ex.Message, T("Button.Ok"));
            }
        }
    }
}
