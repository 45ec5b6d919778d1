/*
 * Builds a form where the user picks an airline, enters a flight number, chooses two delay values,
 * a delay reason and a product, sets a price and a copy count, and then opens a print page with
 * those values. The airline, Delay 1, Delay 2 and Product pickers form a cascade. Each selection
 * handler queries products filtered by every choice above it and refills the next picker, so
 * changing an upper choice clears the ones below. A menu can switch the airline to free text,
 * which turns the cascade off, and can also set report IDs from configuration. The shared IsBusy
 * flag disables the inputs while the printer initializes or a print is being prepared.
 */
using BRIRIVO.Common.Print;
using Syvidex;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Elements;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Module.EvdeVio.Views
{
  class RootPage : BaseView<TorsaLin.ViewModels.IsBusyViewModel>
  {
    private readonly ExtendedEntry _txtAirline;
    private readonly ExtendedEntry _txtFlight;
    private readonly ExtendedEntry _txtPrice;
    private readonly ExtendedEntry _txtCopies;
    private readonly Picker _cmbAirline;
    private readonly Picker _cmbDelay1;
    private readonly Picker _cmbDelay2;
    private readonly Picker _cmbDelayReason;
    private readonly Picker _cmbProducts;
    private readonly string _currency;
    private readonly string _productGroupID;
    /// <summary>
    /// Delay reasons loaded once in the constructor; picker index i maps to element i - 1 because
    /// index 0 is the placeholder.
    /// </summary>
    private readonly IList<TransactionOption> _delayReasons;
    private readonly AutomaticNextInput _automaticNextInput;
    private readonly IPrintService _printService;
    /// <summary>
    /// Filled only by the Delay 2 handler, and it lines up with Product picker indices 1..Count.
    /// </summary>
    private IList<Product> _availableProducts;
    /// <summary>
    /// Info9 text of the chosen product, passed on to the print page as ExtraText; it is reset on
    /// every product change.
    /// </summary>
    private string _extraText;
    /// <summary>
    /// Makes sure the initial focus happens only on the first appearance, while the printer is
    /// initialized on every appearance.
    /// </summary>
    private bool _appeared;

    public RootPage()
    {
      _extraText = string.Empty;
      Title = TorsaLin.BaseModule<Module>.Current.Title;
      _automaticNextInput = new AutomaticNextInput();

      var form = new Grid
      {
        HorizontalOptions = LayoutOptions.Fill,
        ColumnSpacing = 10.0,
        RowSpacing = 5.0,
        Padding = new Thickness(10.0),
        ColumnDefinitions =
        {
          new ColumnDefinition { Width = GridLength.Auto },
          new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) }
        }
      };

      // A missing department or country leaves _currency null, and that null goes into every
      // product query as the Info3 filter.
      var department = TorsaLin.Data.BusinessLayer.GetDepartmentByID(TorsaLin.BaseModule<Module>.Current.Configuration.GetString("DepartmentID", ""));
      _currency = department?.Country?.Currency;
      _productGroupID = TorsaLin.BaseModule<Module>.Current.Configuration.GetString("ProductGroupID", "");
      // Splits the sort setting on comma, colon or semicolon, then trims, uppercases and drops
      // empty entries, so "BB; aa,," becomes [BB, AA].
      var airlineSorting = TorsaLin.BaseModule<Module>.Current.Configuration.GetString("Airline.Sorting", "").Split(new[] { ',', ':', ';' }).Select(x => x.Trim().ToUpper()).Where(x => x.Length > 0).ToList();

      var allProducts = TorsaLin.Data.BusinessLayer.GetProducts(new TorsaLin.Data.ProductQuery(QueryOperator.AND)
      {
        ProductGroupID = _productGroupID,
        Info3 = _currency
      });
      // Collects the distinct non-blank Info2 values and orders them by their position in the sort
      // list, with unlisted airlines after all listed ones (int.MaxValue) and then alphabetical;
      // with list [BB, AA] and airlines AA, CC, BB the order is BB, AA, CC.
      var airlines = allProducts.Where(x => !string.IsNullOrWhiteSpace(x.Info2)).Select(x => x.Info2).Distinct().Select(x => new { Airline = x, Order = airlineSorting.IndexOf(x.ToUpper()) }).OrderBy(x => x.Order < 0 ? int.MaxValue : x.Order).ThenBy(x => x.Airline).Select(x => x.Airline).ToList();
      // When no airline exists, only the message is added and none of the controls, handlers or
      // print service are created.
      if (airlines.Count == 0)
      {
        form.AddInfo("No products found");
      }
      else
      {
        {
          form.AddView("Airline", (_cmbAirline = new Picker { Title = T("Airline"), VerticalOptions = LayoutOptions.CenterAndExpand }));
          // Index 0 in every picker is this placeholder, which the handlers and Print treat as
          // "nothing chosen".
          _cmbAirline.Items.Add(T("NoneSelected"));
          _cmbAirline.SelectedIndex = 0;

          foreach (var airline in airlines)
          {
            _cmbAirline.Items.Add(airline);
          }
          _cmbAirline.SelectedIndexChanged += _cmbAirline_SelectedIndexChanged;

          // The free-text airline entry starts hidden and is placed in the same grid cell with the
          // same spans as the airline picker, so switching modes swaps one for the other in place.
          _txtAirline = new ExtendedEntry { SelectAllOnFocus = true, IsVisible = false };
          Grid.SetColumnSpan(_txtAirline, Grid.GetColumnSpan(_cmbAirline));
          Grid.SetRowSpan(_txtAirline, Grid.GetRowSpan(_cmbAirline));
          form.Children.Add(_txtAirline, Grid.GetColumn(_cmbAirline), Grid.GetRow(_cmbAirline));


          form.AddView("Flight", (_txtFlight = new ExtendedEntry { Keyboard = Keyboard.Numeric }));

          form.AddView("Delay 1", (_cmbDelay1 = new Picker { Title = T("Delay"), VerticalOptions = LayoutOptions.CenterAndExpand }));
          _cmbDelay1.Items.Add(T("NoneSelected"));
          _cmbDelay1.SelectedIndex = 0;
          _cmbDelay1.SelectedIndexChanged += _cmbDelay1_SelectedIndexChanged;

          form.AddView("Delay 2", (_cmbDelay2 = new Picker { Title = T("Delay"), VerticalOptions = LayoutOptions.CenterAndExpand }));
          _cmbDelay2.Items.Add(T("NoneSelected"));
          _cmbDelay2.SelectedIndex = 0;
          _cmbDelay2.SelectedIndexChanged += _cmbDelay2_SelectedIndexChanged;

          _delayReasons = TorsaLin.Data.BusinessLayer.GetTransactionOptions("1");
          form.AddView("Delay reason", (_cmbDelayReason = new Picker { Title = T("Delay reason"), VerticalOptions = LayoutOptions.CenterAndExpand }));
          _cmbDelayReason.Items.Add(T("NoneSelected"));
          _cmbDelayReason.SelectedIndex = 0;
          foreach (var delayReason in _delayReasons)
          {
            _cmbDelayReason.Items.Add(delayReason.Name);
          }

          form.AddView("Product", (_cmbProducts = new Picker { Title = T("Product"), VerticalOptions = LayoutOptions.CenterAndExpand }));
          _cmbProducts.Items.Add(T("NoneSelected"));
          _cmbProducts.SelectedIndex = 0;
          _cmbProducts.SelectedIndexChanged += _cmbProducts_SelectedIndexChanged;

          form.AddView("Price", (_txtPrice = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric }));
          form.AddView("Copies", (_txtCopies = new ExtendedEntry { SelectAllOnFocus = true, Keyboard = Keyboard.Numeric }));

          // These three pickers are enabled by hand instead of by binding, so that they stay
          // disabled after switching to free-text airline mode (picker hidden) even when IsBusy
          // changes.
          Model.PropertyChanged += (s, e) =>
          {
            if (e.PropertyName == nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy))
            {
              _cmbDelay1.IsEnabled = !Model.IsBusy && _cmbAirline.IsVisible;
              _cmbDelay2.IsEnabled = !Model.IsBusy && _cmbAirline.IsVisible;
              _cmbProducts.IsEnabled = !Model.IsBusy && _cmbAirline.IsVisible;
            }
          };
          // The remaining inputs follow IsBusy only, enabled whenever it is false.
          _cmbAirline.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());
          _txtAirline.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());
          _txtFlight.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());
          _cmbDelayReason.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());
          _txtPrice.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());
          _txtCopies.SetBinding(VisualElement.IsEnabledProperty, nameof(TorsaLin.ViewModels.IsBusyViewModel.IsBusy), BindingMode.OneWay, new NegateBooleanConverter());

          // Inputs are registered in form order, which is the sequence used for automatic focus
          // moves.
          _automaticNextInput.Add(_cmbAirline, false);
          _automaticNextInput.Add(_txtAirline);
          _automaticNextInput.Add(_txtFlight);
          _automaticNextInput.Add(_cmbDelay1, true);
          _automaticNextInput.Add(_cmbDelay2, true);
          _automaticNextInput.Add(_cmbDelayReason, true);
          _automaticNextInput.Add(_cmbProducts, true);
          _automaticNextInput.Add(_txtPrice);
          _automaticNextInput.Add(_txtCopies);

          form.AddSpacer(7);
          _printService = new PrintService<Module>(this, TorsaLin.BaseModule<Module>.Current.BusinessProvider) { DepartmentID = TorsaLin.BaseModule<Module>.Current.Configuration.GetInteger("DepartmentID", 0) };
          form.AddView(new PrintServiceInfo(_printService));

          // IsBusy is held true across Print, which disables the inputs through the bindings and
          // the handler above.
          var print = new Button { Text = "Print", Command = new Command(async () => { Model.IsBusy = true; await Print(); Model.IsBusy = false; }) };
          ButtonBar.Add(print, TorsaLin.ButtonColor.Color.Primary);
          ToolbarItems.Add(new ToolbarItem(T("Menu"), Icons.Toolbar.MoreVertical, Menu, ToolbarItemOrder.Default, 0));
        }
      }
      Content = new ScrollView { Content = form };
    }



    async void Menu()
    {
      // Each ExtraReports entry is "name,local,remote" and entries are separated by semicolons;
      // entries without exactly three parts are dropped, so "A,1,2;B,3" yields only "Report: A"
      // with IDs 1 and 2.
      var extraReports = TorsaLin.BaseModule<Module>.Current.Configuration.GetString("ExtraReports", "").Split(';').Select(x => x.Split(',')).Where(x => x.Length == 3).Select(x => new { Name = $"Report: {x[0]}", LocalReportID = x[1].ToInt32(), RemoteReportID = x[2].ToInt32() }).OrderBy(x => x.Name).ToList();
      var items = new List<string> { "XX-Airline", T("Select printer") };
      items.AddRange(extraReports.Select(x => x.Name));
      var ret = await DisplayActionSheet(T("Menu"), T("Cancel"), null, items.ToArray());
      // The chosen text is matched back to its action by label, so a report name must not collide
      // with the other two labels.
      if (ret == T("Select printer"))
      {
        await _printService.SelectPrinter();
      }
      else if (ret == "XX-Airline")
      {
        // Free-text mode hides the picker and shows the entry; Print reads _cmbAirline.IsVisible
        // to decide which one supplies the airline and which checks apply.
        _cmbAirline.IsVisible = false;
        _txtAirline.IsVisible = true;
        _cmbDelay1.IsEnabled = false;
        _cmbDelay2.IsEnabled = false;
        _cmbProducts.IsEnabled = false;
        // Handlers are detached first so that clearing and refilling the pickers below does not
        // run the cascade and query products.
        _cmbAirline.SelectedIndexChanged -= _cmbAirline_SelectedIndexChanged;
        _cmbDelay1.SelectedIndexChanged -= _cmbDelay1_SelectedIndexChanged;
        _cmbDelay2.SelectedIndexChanged -= _cmbDelay2_SelectedIndexChanged;
        _cmbProducts.SelectedIndexChanged -= _cmbProducts_SelectedIndexChanged;
        _cmbDelay1.Items.Clear();
        _cmbDelay1.Items.Add("Not used");
        _cmbDelay1.SelectedIndex = 0;
        _cmbDelay2.Items.Clear();
        _cmbDelay2.Items.Add("Not used");
        _cmbDelay2.SelectedIndex = 0;
        _cmbProducts.Items.Clear();
        _cmbProducts.Items.Add("Not used");
        _cmbProducts.SelectedIndex = 0;
        _automaticNextInput.Focus();
      }
      else
      {
        // extraReports is rebuilt from configuration on each menu call, so the match is against
        // the current setting.
        var extraReport = extraReports.Find(x => x.Name == ret);
        if (extraReport != null)
        {
          TorsaLin.BaseModule<Module>.Current.LocalReportID = extraReport.LocalReportID;
          TorsaLin.BaseModule<Module>.Current.RemoteReportID = extraReport.RemoteReportID;
        }
      }
    }

    /// <summary>
    /// The printer is initialized on every appearance; a failure is shown as an alert and does not
    /// stop the page, and the finally block always clears IsBusy.
    /// </summary>
    protected override async void OnAppearing()
    {
      base.OnAppearing();

      try
      {
        Model.IsBusy = true;
        await _printService.Initialize();
      }
      catch (Exception exception)
      {
        await DisplayAlert(T("Title.Error message"), exception.Message, T("Button.Ok"));
      }
      finally
      {
        Model.IsBusy = false;
      }

      if (!_appeared)
      {
        _appeared = true;
        // Focus is moved after a 25 ms pause, and only on the first appearance.
        await System.Threading.Tasks.Task.Delay(25);
        _automaticNextInput.Focus();
      }
    }


    /// <summary>
    /// Checks run in form order and the first failure shows an alert and returns, so at most one
    /// message appears per press.
    /// </summary>
    async Task Print()
    {
      if (_printService.Printer == null)
      {
        await DisplayAlert(T("Title.Error message"), "No printer selected", T("Button.Ok"));
        return;
      }

      // In picker mode index 0 means the placeholder; in free-text mode this check is skipped and
      // the text check below applies.
      if (_cmbAirline.IsVisible && _cmbAirline.SelectedIndex == 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
        return;
      }

      if (_txtAirline.IsVisible)
      {
        // A typed airline needs at least two characters.
        if (string.IsNullOrWhiteSpace(_txtAirline.Text) || _txtAirline.Text.Length < 2)
        {
          await DisplayAlert(T("Title.Error message"), T("Text.Airline not selected"), T("Button.Ok"));
          return;
        }
      }

      // Padding to four digits only lengthens shorter input, so any number of one to four
      // characters passes ("12" becomes "0012") and five or more characters fail.
      if ((string.IsNullOrWhiteSpace(_txtFlight.Text) || _txtFlight.Text.PadLeft(4, '0').Length != 4))
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Flight number is missing"), T("Button.Ok"));
        return;
      }

      // The Delay 1, Delay 2 and Product checks apply only in picker mode, because in free-text
      // mode those pickers hold just "Not used".
      if (_cmbAirline.IsVisible && _cmbDelay1.SelectedIndex == 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Delay 1 not selected"), T("Button.Ok"));
        return;
      }

      if (_cmbAirline.IsVisible && _cmbDelay2.SelectedIndex == 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Delay 2 not selected"), T("Button.Ok"));
        return;
      }

      // A delay reason is required in both modes.
      if (_cmbDelayReason.SelectedIndex == 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Delay reason not selected"), T("Button.Ok"));
        return;
      }

      if (_cmbAirline.IsVisible && _cmbProducts.SelectedIndex == 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Product not selected"), T("Button.Ok"));
        return;
      }

      // Price and copy count must parse to values above zero; blank, zero or negative input is
      // rejected.
      if (string.IsNullOrWhiteSpace(_txtPrice.Text) || _txtPrice.Text.ToDouble() <= 0.0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Price is missing"), T("Button.Ok"));
        return;
      }

      if (string.IsNullOrWhiteSpace(_txtCopies.Text) || _txtCopies.Text.ToInt32() <= 0)
      {
        await DisplayAlert(T("Title.Error message"), T("Text.Copies is missing"), T("Button.Ok"));
        return;
      }

      // This is safe only after the placeholder check above, because it shifts the picker index
      // down by one to reach the list.
      var delayReasonID = _delayReasons[_cmbDelayReason.SelectedIndex - 1].ID.ToInt32();
      // The airline comes from the picker item or the uppercased typed text, and the flight is
      // stored padded to four digits.
      var printPage = new PrintPage(new PrintPage.PrintInfo
      {
        Price = _txtPrice.Text.ToDouble(),
        Airline = _cmbAirline.IsVisible ? _cmbAirline.Items[_cmbAirline.SelectedIndex] : _txtAirline.Text.ToUpper(),
        Flight = _txtFlight.Text.PadLeft(4, '0'),
        Copies = _txtCopies.Text.ToInt32(),
        DelayReasonID = delayReasonID,
        ExtraText = _extraText,
      }, _printService);
      await Navigation.PushAsync(printPage, false);
    }

    private void _cmbAirline_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Choosing an airline rebuilds Delay 1 from scratch; the reset to the placeholder can in
      // turn clear Delay 2 and Products through their handlers when the index changes.
      _cmbDelay1.Items.Clear();
      _cmbDelay1.Items.Add(T("NoneSelected"));
      _cmbDelay1.SelectedIndex = 0;
      // The delay reason is also reset so that it has to be chosen again for the new airline.
      _cmbDelayReason.SelectedIndex = 0;
      if (_cmbAirline.SelectedIndex > 0)
      {
        var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
        var availableProducts = TorsaLin.Data.BusinessLayer.GetProducts(new TorsaLin.Data.ProductQuery(QueryOperator.AND)
        {
          ProductGroupID = _productGroupID,
          Info3 = _currency,
          Info2 = airline
        });
        // Delay 1 options are the distinct non-blank Info4 values of this airline's products in
        // this group and currency, sorted.
        var delay1Reasons = availableProducts.Where(x => !string.IsNullOrWhiteSpace(x.Info4)).Select(x => x.Info4).Distinct().OrderBy(x => x).ToList();
        foreach (var delay1 in delay1Reasons)
        {
          _cmbDelay1.Items.Add(delay1);
        }
      }
    }

    private void _cmbDelay1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Same pattern one level down: Delay 2 is filled from distinct Info5 values of products that
      // match the airline and Delay 1.
      _cmbDelay2.Items.Clear();
      _cmbDelay2.Items.Add(T("NoneSelected"));
      _cmbDelay2.SelectedIndex = 0;
      if (_cmbDelay1.SelectedIndex > 0)
      {
        var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
        var delay1 = _cmbDelay1.Items[_cmbDelay1.SelectedIndex];
        var availableProducts = TorsaLin.Data.BusinessLayer.GetProducts(new TorsaLin.Data.ProductQuery(QueryOperator.AND)
        {
          ProductGroupID = _productGroupID,
          Info2 = airline,
          Info3 = _currency,
          Info4 = delay1
        });
        var delay2Reasons = availableProducts.Where(x => !string.IsNullOrWhiteSpace(x.Info5)).Select(x => x.Info5).Distinct().OrderBy(x => x).ToList();
        foreach (var delay2 in delay2Reasons)
        {
          _cmbDelay2.Items.Add(delay2);
        }
      }
    }

    private void _cmbDelay2_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The product list is rebuilt and Products goes back to the placeholder, which also clears
      // the price and extra text through the product handler when the index changes.
      _cmbProducts.Items.Clear();
      _cmbProducts.Items.Add(T("NoneSelected"));
      _cmbProducts.SelectedIndex = 0;
      if (_cmbDelay2.SelectedIndex > 0)
      {
        var airline = _cmbAirline.Items[_cmbAirline.SelectedIndex];
        var delay1 = _cmbDelay1.Items[_cmbDelay1.SelectedIndex];
        var delay2 = _cmbDelay2.Items[_cmbDelay2.SelectedIndex];
        var productQuery = new TorsaLin.Data.ProductQuery(QueryOperator.AND)
        {
          ProductGroupID = _productGroupID,
          Info2 = airline,
          Info3 = _currency,
          Info4 = delay1,
          Info5 = delay2,
        };
        // The product list is kept in a field because the product handler maps picker indices back
        // to these products.
        _availableProducts = TorsaLin.Data.BusinessLayer.GetProducts(productQuery);
        foreach (var product in _availableProducts)
        {
          // Each entry shows the name and Price1 with two decimals.
          _cmbProducts.Items.Add($"{product.Name} ({product.Price1:F2})");
        }
        // "Other" is appended after the products, so with three products index 4 means Other.
        _cmbProducts.Items.Add("Other");
      }
    }

    private void _cmbProducts_SelectedIndexChanged(object sender, EventArgs e)
    {
      _txtPrice.Text = string.Empty;
      _extraText = string.Empty;
      // Only indices 1..Count are real products; the placeholder (0) and "Other" (Count + 1) leave
      // the price empty for the user to type and the extra text blank.
      if (_cmbProducts.SelectedIndex > 0 && _cmbProducts.SelectedIndex <= _availableProducts.Count)
      {
        // A product with no Price1 leaves the price field null, which Print then rejects as
        // missing.
        _txtPrice.Text = _availableProducts[_cmbProducts.SelectedIndex - 1].Price1?.ToString("F2");
        _extraText = _availableProducts[_cmbProducts.SelectedIndex - 1].Info9;
      }
    }
  }
}
