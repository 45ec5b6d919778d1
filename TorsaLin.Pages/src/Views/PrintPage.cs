/*
 * Builds a page where the user picks a printer type, printer, report and number of copies, then
 * sends a label print request through the business provider. The constructor lays out the controls
 * and subscribes UpdateGuiState to picker and model changes. OnAppearing loads the report and
 * printer lists, and each list is offset by one because index 0 of every picker is a placeholder.
 * Print saves the choices to the module's local configuration, which later restores them. For
 * Bluetooth printing, the returned report data is written to the device directly. Bluetooth
 * addresses can also be filled in from scanned barcodes.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using SolviTo.Business;
using TorsaLin.DataService;
using TorsaLin.Data;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;
using Xamarin.Forms;
using Acr.UserDialogs;
using Syvidex;
using TorsaLin.DependencyServices;
using System.Collections.Generic;

namespace TorsaLin.Pages.Views
{
	/// <summary>
	/// T is used only for its namespace, which selects the local module configuration where the
	/// printer type, printer, report and Bluetooth address are stored.
	/// </summary>
	public class PrintPage<T> : TorsaLin.Views.BaseView<PrintPageViewModel> where T : BaseModule
	{
		private readonly PrintConfig _config;
		private readonly BusinessProvider _businessProvider;
		private IEnumerable<SolviTo.Business.Models.Report> _reports;
		private IEnumerable<SolviTo.Business.Models.Printer> _printers;

		private readonly Picker _cmbPrinterType;
		private readonly TorsaLin.Elements.ExtendedEntry _txtCopies;

		private readonly Label _lblPrinters;
		private readonly Picker _cmbPrinters;

		private readonly Picker _cmbReports;

		private readonly Label _lblBluetoothAddress;
		private readonly TorsaLin.Elements.ExtendedEntry _txtBluetoothAddress;

		private readonly Button _btnClose;
		private readonly Button _btnPrint;

		public PrintPage(PrintConfig config, BusinessProvider businessProvider)
		{
			_config = config ?? throw new ArgumentNullException(nameof(config));
			_businessProvider = businessProvider;
			Model.Title = base.T("Title.Print");
			var grid = GridExtensions.CreateGrid();

			// An explicit printer type in the config wins over the stored one. The result is
			// clamped into the range of the three picker entries, so an out-of-range stored value
			// still selects a valid item.
			int printerType = config.PrinterType == PrinterType.NotSet 
				? Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).GetInteger("Print.PrinterType", (int)PrinterType.NotSet)
				: (int)config.PrinterType;
			grid.AddView("Printer type", _cmbPrinterType = new Picker
			{
				Title = base.T("Printer type"),
				ItemsSource = new string[]
				{
					base.T("NoneSelected"),
					base.T("Network"),
					base.T("Label.Bluetooth")
				},
				SelectedIndex = printerType.Clamp((int)PrinterType.NotSet, (int)PrinterType.Bluetooth),
			});
			// The printer picker and the Bluetooth address entry share this one row, and
			// UpdateGuiState makes only one of them visible at a time.
			var rowIndex = grid.RowDefinitions.Count;
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			_lblPrinters = new Label { Text = L10N.GetText("Printer"), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small };
			_cmbPrinters = new Picker { Title = base.T("Printer") };
			// Index 0 is a placeholder, so list item k is shown at picker index k + 1 everywhere
			// in this class.
			_cmbPrinters.Items.Add(base.T("NoneSelected"));
			_cmbPrinters.SelectedIndex = 0;

			grid.Children.Add(_lblPrinters, 0, rowIndex);
			grid.Children.Add(_cmbPrinters, 1, rowIndex);

			_lblBluetoothAddress = new Label { Text = L10N.GetText("Label.Bluetooth"), VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small };
			_txtBluetoothAddress = new TorsaLin.Elements.ExtendedEntry
			{
				Text = Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).GetString("Printer.BTAddress", string.Empty),
				MaxLength = 17,
				Placeholder = "00:00:00:00:00:00",
				SelectAllOnFocus = true,
			};

			grid.Children.Add(_lblBluetoothAddress, 0, rowIndex);
			grid.Children.Add(_txtBluetoothAddress, 1, rowIndex);

			_cmbReports = new Picker { Title = base.T("Report") };			
			_cmbReports.Items.Add(base.T("NoneSelected"));
			_cmbReports.SelectedIndex = 0;
			// The negating converter disables the picker while the model is busy loading or
			// printing.
			_cmbReports.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
			grid.AddView("Report", _cmbReports);

			// Copies start at least at 1, even when the config holds 0 or a negative value.
			grid.AddView("NoOfCopies", _txtCopies = new TorsaLin.Elements.ExtendedEntry
			{
				Keyboard = Xamarin.Forms.Keyboard.Numeric,
				Text = Math.Max(1, config.Copies).ToString(),
				SelectAllOnFocus = true,
			});
			_txtCopies.SetBinding(VisualElement.IsEnabledProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());

			grid.AddSpacer(7);
			ShowParameters(grid);

			Content = new ScrollView
			{
				Content = grid,
			};
			ButtonBar.Add(_btnClose = new Button
			{
				Text = base.T("Close"),
				Command = new Command(async () => await Navigation.PopAsync(false)),
			}, ButtonColor.Color.Standard);
			ButtonBar.Add(_btnPrint = new Button
			{
				Text = base.T("Button.Print"),
				Command = new Command(Print),
			}, ButtonColor.Color.Primary);

			ToolbarItems.Add(new ToolbarItem(base.T("Menu"), Icons.Toolbar.MoreVertical, Menu));

			_cmbPrinterType.SelectedIndexChanged += UpdateGuiState;
			_cmbPrinters.SelectedIndexChanged += UpdateGuiState;
			_cmbReports.SelectedIndexChanged += UpdateGuiState;
			// Model changes also reach UpdateGuiState, so setting IsBusy refreshes the enabled
			// state of every control. The direct call sets the initial state.
			Model.PropertyChanged += UpdateGuiState;
			UpdateGuiState(null, null);
		}


		private void ShowParameters(Grid grid)
		{
			if (_config.Parameters.Order != null)
				grid.AddInfo("OrdID", _config.Parameters.Order.ExternalID);
			if (_config.Parameters.Product != null)
			{
				grid.AddInfo("ProdID", _config.Parameters.Product.ID);
				grid.AddInfo("ProdNm", _config.Parameters.Product.Name);
			}
		}

		/// <summary>
		/// Runs from the Print button. IsBusy guards against a second run starting while one is in
		/// progress, and it disables the controls until the run ends.
		/// </summary>
		private async void Print()
		{
			if (Model.IsBusy)
				return;
			Model.IsBusy = true;

			// These values are stored before printing, so they persist even if printing fails. A
			// placeholder selection stores ID 0.
			Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).SetString("Printer.BTAddress", _txtBluetoothAddress.Text);
			Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).SetInteger("Print.ReportID", _cmbReports.SelectedIndex > 0 ? _reports.ElementAt(_cmbReports.SelectedIndex - 1).ID : 0);
			Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).SetInteger("Print.PrinterID", _cmbPrinters.SelectedIndex > 0 ? _printers.ElementAt(_cmbPrinters.SelectedIndex - 1).ID : 0);
			Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).SetInteger("Print.PrinterType", _cmbPrinterType.SelectedIndex);

			var parameters = new PrintLabelReportParameters
			{
				ReturnParsedReportData = false,
				ReportID = _reports.ElementAt(_cmbReports.SelectedIndex - 1).ID,
				Copies = _txtCopies.Text.ToInt32().Clamp(1, int.MaxValue),
			};
			if (_config.Parameters.Order != null)
				parameters.Order = new SolviTo.Business.Models.OrderIdentification(ConvertOrderType(_config.Parameters.Order.Type), SolviTo.Business.OrderLevel.Production)
				{
					ID = _config.Parameters.Order.ExternalID.ToInt32(),
				};
			parameters.ProductID = _config.Parameters.Product?.ID;
			foreach (KeyValuePair<string, string> kvp in _config.CustomParameters)
				parameters.CustomParameters.Add(kvp.Key, kvp.Value);

			// For a network printer, the server prints to the chosen printer ID. For any other
			// type, the server returns the report data and this page sends it to the device.
			if (_cmbPrinterType.SelectedIndex == (int)PrinterType.Network)
				parameters.PrinterID = _printers.ElementAt(_cmbPrinters.SelectedIndex - 1).ID;
			else
				parameters.ReturnParsedReportData = true;


			// The loop repeats the whole request each time the user picks Retry in the error
			// alert, and it ends on success or Cancel.
			while (true)
			{
				try
				{
					using (var dlg = UserDialogs.Instance.Loading(base.T("Text.Printing")))
					{
						dlg.Show();
						// A null result is treated as empty, and empty or whitespace data sends
						// nothing to the device.
						string report = (await _businessProvider.PrintLabelReport(parameters)) ?? string.Empty;
						if (parameters.ReturnParsedReportData && !string.IsNullOrWhiteSpace(report))
						{
							await Task.Run(async () =>
							{
								// The connection is opened on a background task with the typed
								// address. The negated InsecureBluetoothSocket setting is passed
								// as the second argument.
								using (var device = DependencyService.Get<IBluetoothPrint>().Open(_txtBluetoothAddress.Text, !_config.InsecureBluetoothSocket))
								{
									for (var copy = 0; copy < parameters.Copies; ++copy)
									{

										// Each copy writes the same UTF-8 bytes, with a 500 ms
										// pause after each write. For example, 3 copies give three
										// writes and about 1.5 s of delay.
										device.Write(Encoding.UTF8.GetBytes(report));
										await Task.Delay(500);
									}
								}
							});
						}
					}
					Toast.Success(base.T("Toast.Printed"));
					break;
				}
				catch (Exception e)
				{
					if (!await DisplayAlert(base.T("Title.Error message"), base.T("Error.Unable to print") + Environment.NewLine + Environment.NewLine + e.Message,
						base.T("Retry"),
						base.T("Cancel")))
						break;
				}
			}

			Model.IsBusy = false;
		}

		/// <summary>
		/// The chosen entry is compared with the translated button text, so the scan runs only when
		/// that entry is picked.
		/// </summary>
		private async void Menu()
		{
			var resMenu = await DisplayActionSheet(base.T("Title.Menu"), base.T("Cancel"), null, base.T("Button.Scan Bluetooth configuration"));
			if (resMenu == base.T("Button.Scan Bluetooth configuration"))
			{
				string barcode = await BarcodeScanner.Scan(Navigation, string.Empty, string.Empty);
				ConfigureBluetoothAddressFromBarcode(barcode);
			}
		}

		/// <summary>
		/// Accepts three barcode forms and leaves the address unchanged for anything else,
		/// including empty input.
		/// </summary>
		private void ConfigureBluetoothAddressFromBarcode(string barcode)
		{
			if (string.IsNullOrWhiteSpace(barcode))
				return;

			if (barcode.StartsWith("[ZEBRACFG][MAC][") && barcode.EndsWith("]"))
			{
				// The prefix is 16 characters long, so this takes the 17-character address that
				// follows it.
				barcode = barcode.Substring(16, 17);
				_txtBluetoothAddress.Text = barcode;
			}
			else if (barcode.Length == 12)
			{
				// convert xxxxxxxxxxxx to xx:xx:xx:xx:xx:xx
				var converted = barcode;
				// j counts the colons already inserted, which shifts each later insert position by
				// one. For 0123456789AB, colons go in at 2, 5, 8, 11 and 14, giving
				// 01:23:45:67:89:AB.
				var j = 0;
				for (var i = 2; i < barcode.Length; i += 2)
					converted = converted.Insert(i + j++, ":");
				_txtBluetoothAddress.Text = converted;
			}
			else if (barcode.Length == 17 && barcode.Split(new[] { ':', '-' }).Length == 6)
			{
				// convert xx:xx:xx:xx:xx:xx (or with '-' instead of ':') to xx:xx:xx:xx:xx:xx
				_txtBluetoothAddress.Text = barcode.Replace('-', ':');
			}

		}

		/// <summary>
		/// The lists are fetched again every time the page appears.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			UpdateReportAndPrinterList();
		}

		private async void UpdateReportAndPrinterList()
		{
			while (true)
			{
				try
				{
					// IsBusy is set at the start of each attempt and cleared in finally after each
					// attempt, including on success and Cancel.
					Model.IsBusy = true;
					using (var dlg = UserDialogs.Instance.Loading(base.T("Text.Fetching report and printer lists")))
					{
						dlg.Show();
						_reports = await Task.Run(() => _businessProvider.GetReportList(new SolviTo.Business.Filter.ReportListFilter()));
						_printers = await Task.Run(() => _businessProvider.GetPrinterList(new SolviTo.Business.Filter.PrinterListFilter()));
						// The lists are refilled after the placeholder at index 0.
						while (_cmbReports.Items.Count > 1)
							_cmbReports.Items.RemoveAt(1);
						while (_cmbPrinters.Items.Count > 1)
							_cmbPrinters.Items.RemoveAt(1);
						foreach (var report in _reports)
							_cmbReports.Items.Add($"{report.ID}. {report.Name}");
						foreach (var printer in _printers)
							_cmbPrinters.Items.Add($"{printer.ID}. {printer.Name}");
						// A positive ID in the config overrides the stored one. If the ID is not
						// in the list, IndexOf returns -1 and the picker falls back to index 0,
						// the placeholder.
						var printerID = _config.PrinterID > 0 ? _config.PrinterID : Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).GetInteger("Print.PrinterID", 0);
						var indexPrinter = _printers.Select(x => x.ID).ToList().IndexOf(printerID);
						_cmbPrinters.SelectedIndex = indexPrinter + 1;

						var reportID = _config.ReportID > 0 ? _config.ReportID : Application.Instance.GetLocalModuleConfiguration(typeof(T).Namespace).GetInteger("Print.ReportID", 0);
						var indexReport = _reports.Select(x => x.ID).ToList().IndexOf(reportID);
						_cmbReports.SelectedIndex = indexReport + 1;
					}
					return;
				}
				catch (Exception e)
				{
					if (!await DisplayAlert(base.T("Title.Error message"), base.T("Error.Unable to fetch report and printer lists") + Environment.NewLine + Environment.NewLine + e.Message,
						base.T("Retry"),
						base.T("Cancel")))
						return;
				}
				finally
				{
					Model.IsBusy = false;
				}
			}
		}

		/// <summary>
		/// Scans from the device's barcode event use the same address parsing as the menu scan.
		/// </summary>
		protected override Task OnBarcodeEvent(Barcode.Barcode barcode)
		{
			ConfigureBluetoothAddressFromBarcode(barcode.BarcodeData);
			return Task.CompletedTask;
		}

		private void UpdateGuiState(object sender, EventArgs e)
		{
			_cmbPrinterType.IsEnabled = !Model.IsBusy;
			_lblPrinters.IsVisible = _cmbPrinterType.SelectedIndex == (int)PrinterType.Network;
			_cmbPrinters.IsVisible = _cmbPrinterType.SelectedIndex == (int)PrinterType.Network;
			_cmbPrinters.IsEnabled = !Model.IsBusy;
			_lblBluetoothAddress.IsVisible = _cmbPrinterType.SelectedIndex == (int)PrinterType.Bluetooth;
			_txtBluetoothAddress.IsVisible = _cmbPrinterType.SelectedIndex == (int)PrinterType.Bluetooth;
			_txtBluetoothAddress.IsEnabled = !Model.IsBusy;
			_btnClose.IsEnabled = !Model.IsBusy;
			// Print needs a printer type and a report. It also needs a printer unless the type is
			// Bluetooth, which relies on the address entry instead.
			_btnPrint.IsEnabled = !Model.IsBusy && _cmbPrinterType.SelectedIndex > 0 && _cmbReports.SelectedIndex > 0 && (_cmbPrinters.SelectedIndex > 0 || _cmbPrinterType.SelectedIndex == (int)PrinterType.Bluetooth);
		}

		/// <summary>
		/// Several local order types collapse into each business order type. Any type not listed
		/// here maps to Unknown.
		/// </summary>
		private SolviTo.Business.OrderType ConvertOrderType(TorsaLin.Data.OrderType type)
		{
			switch (type)
			{
				case TorsaLin.Data.OrderType.ProductionHold:
				case TorsaLin.Data.OrderType.ProductionRelease:
					return SolviTo.Business.OrderType.Hold;
				case TorsaLin.Data.OrderType.OperationStart:
				case TorsaLin.Data.OrderType.QualityCheck:
				case TorsaLin.Data.OrderType.QualityCheckRefresh:
				case TorsaLin.Data.OrderType.ManualComponentHandlingOut:
				case TorsaLin.Data.OrderType.BinPicking:
				case TorsaLin.Data.OrderType.ToolScanning:
				case TorsaLin.Data.OrderType.SystemMessage:
					return SolviTo.Business.OrderType.Operation;

				case TorsaLin.Data.OrderType.OrderClose:
				case TorsaLin.Data.OrderType.ItemIssue:
					return SolviTo.Business.OrderType.Item;
			}

			return SolviTo.Business.OrderType.Unknown;
		}
	}

	public class PrintPageViewModel : IsBusyViewModel
	{
		public PrintPageViewModel()
		{
		}

	}
}
