/*
 * Shows one product's stock balance and returns a storage location the user picks, through a
 * TaskCompletionSource. The current warehouse ID is kept as text in txtStcID; the constructor's
 * stockid, the picker and a tap on a summary row all write it. GetStockBalance reads it to choose
 * a mode: with "0" or empty, the list shows quantities summed per warehouse, and with any other ID
 * it shows quantities summed per location in that warehouse. Tapping a summary row switches to
 * that warehouse. Tapping a location row stores it in sb and pops the page, and OnPopped hands sb
 * to the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DataService.Objects;
using TorsaLin.ViewModels;
using TorsaLin.ValueConverters;
using TorsaLin.Views;
using Xamarin.Forms;
using Syvidex;

namespace TorsaLin.Pages.Views
{
    class StockBalanceViewPage : BaseView
    {
        /// <summary>
        /// Not placed in the layout; its Text is the warehouse ID that GetStockBalance and the tap
        /// handler read.
        /// </summary>
        private Entry txtStcID;
        private Label lblProdID;
        private Label lblProdNm;
        Picker cmbStc;
        ListView lvwList;
        IsBusyViewModel model;
        TaskCompletionSource<StockBalance> tcs;
        /// <summary>
        /// Stays null unless a location row is tapped, so the caller receives null when the page is
        /// left any other way.
        /// </summary>
        StockBalance sb;
        Product product;
        string stockid;

        public StockBalanceViewPage(TaskCompletionSource<StockBalance> tcs, Product product,String stockid= "0")
        {
            this.tcs = tcs;
            this.product = product;
            // An explicit null or empty argument, which the default value does not cover, is
            // treated like "0", the summary mode.
            if (string.IsNullOrEmpty(stockid))
            {
                this.stockid = "0";
            }
            else
            {
                this.stockid = stockid;
            }
            sb = null;
            this.model = new IsBusyViewModel
            {
                Title = this.T("StockBalance"),
            };
            this.BindingContext = this.model;

            lblProdID = new Label
            {
                Text = "-",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = FontSize.Medium,
                FontAttributes = FontAttributes.Bold,
            };

            lblProdNm = new Label
            {
                Text = "-",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = FontSize.Medium,
                FontAttributes = FontAttributes.Bold,
            };

            var headerProInfo = new StackLayout
            {
                Padding = new Thickness(8, 8),
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    lblProdID,
                    lblProdNm
                }
            };

            txtStcID = new Entry
            {
                FontSize = FontSize.Small,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
            };

            cmbStc = new Picker { Title = this.T("Stock"), VerticalOptions = LayoutOptions.Center };
            
            cmbStc.SelectedIndexChanged += cmbStc_SelectedIndexChanged;

            // Picker index 0 is this placeholder with ID "0", which selects summary mode. Every
            // entry is written as "ID. Name", and the handlers recover the ID as the text before
            // the first '.'.
            var defaultitems = new TorsaLin.Data.Objects.Stock();
            defaultitems.ID = "0";
            defaultitems.Name = this.T("ChooseStock");
            // Add Default 0 Item
            cmbStc.Items.Add(defaultitems.ID + ". " + defaultitems.Name);
            // Get All Stocks
            foreach (var item in TorsaLin.Data.BusinessLayer.GetStocks())
            {
                cmbStc.Items.Add(item.ID + ". " + item.Name);
            }
            
            var indicator = new ActivityIndicator();
            // Together with the negated IsBusy binding on lvwList, the spinner and the list are
            // never visible at the same time.
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            indicator.SetBinding(ActivityIndicator.IsVisibleProperty, "IsBusy");

            lvwList = new ListView();
            lvwList.SetBinding(ListView.IsVisibleProperty, "IsBusy", BindingMode.Default, new NegateBooleanConverter());
            lvwList.HasUnevenRows = true;
            lvwList.ItemTapped += this.LvwList_ItemTapped;
            this.Content = new StackLayout
            {
                Children ={
                    headerProInfo,
                    cmbStc,
                    indicator,
                    lvwList                
                }
            };

        }

        private void LvwList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // If the default stock is selected, the list shows summed stock balances
            if (cmbStc.SelectedIndex == 0)
            {
                // Summary rows are anonymous objects whose ToString reads like "{ StockID = 1,
                // Quantity = 7, StockName = Main }". Dropping the leading "{ " and the trailing "
                // }", splitting on ',' and then on '=' leaves " 1", which is trimmed to "1". This
                // relies on StockID being the first property.
                var liststring = e.Item.ToString().Remove(0, 2);
                var stocks = liststring.Remove(liststring.Length-2,2).Split(',');
                var stockiddet = stocks[0].Split('=');

                txtStcID.Text = stockiddet[1].Trim();

                //SELECT COMBO STOCK
                for (int i = 0; i < cmbStc.Items.Count; i++)
                {
                    var comboitem = cmbStc.Items[i].ToString();
                    int index = comboitem.IndexOf('.');

                    // Setup Default Combo item to display
                    if (txtStcID.Text == comboitem.Substring(0, index))
                    {
                        // Changing SelectedIndex raises SelectedIndexChanged, which reloads the
                        // list in per-location mode for this warehouse; if no entry matches,
                        // nothing reloads.
                        cmbStc.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // Detail rows print as "{ StockLocation = A1, Quantity = 5 }". The first
                // ','-separated part, split on '=', gives " A1", which is trimmed to "A1".
                var liststring = e.Item.ToString().Split(',');
                var locationdet = liststring[0].Split('=');

                sb = new StockBalance();
                sb.StockLocation = locationdet[1].Trim();
                // Not awaited: the handler returns while the page pops, and OnPopped then delivers
                // sb.
                Navigation.PopAsync(false);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            lblProdID.Text = product.ID;
            lblProdNm.Text = product.Name;
            // Copies the constructor's stockid into txtStcID on every appearance.
            txtStcID.Text = stockid;

            //SELECT COMBO STOCK
            for (int i = 0; i < cmbStc.Items.Count; i++)
            {
                var comboitem = cmbStc.Items[i].ToString();
                int index = comboitem.IndexOf('.');

                // Setup Default Combo item to display
                if (txtStcID.Text == comboitem.Substring(0, index))
                {
                    // When this changes the index, SelectedIndexChanged also starts a load, so the
                    // call below may overlap it. When the index is unchanged or no entry matches,
                    // the call below is the only load, and an unmatched ID is still queried in
                    // per-location mode.
                    cmbStc.SelectedIndex = i;
                    break;
                }
            }
            GetStockBalance();
        }


        /// <summary>
        /// This method is async void, so callers do not wait for it, and overlapping calls can
        /// finish out of order. Any exception is shown in an alert and leaves the previous list in place.
        /// </summary>
        async void GetStockBalance()
        {
            // Shows the spinner and hides the list until the load ends.
            model.IsBusy = true;
            try
            {
                // The provider is disposed when the block ends, after the awaited query has
                // finished.
                using (var sync = new TorsaLin.DataService.DataProvider())
                {
                    // Summarize stock balance by StockId
                    if (string.IsNullOrEmpty(txtStcID.Text) || txtStcID.Text == "0")
                    {
                        // The template is swapped along with the mode because each cell binds to
                        // the property names of one anonymous row type: here StockID, StockName
                        // and Quantity.
                        lvwList.ItemTemplate = new DataTemplate(typeof(StockBalanceSumContextActionsCell));
                        // In this mode only the product ID is passed; the warehouse argument, used
                        // in the other branch, is null.
                        var result = await sync.GetStockBalance(null,null, lblProdID.Text);
                        // Sums quantities per warehouse and looks up each name. Example: rows (1,
                        // 3) and (1, 4) give StockID 1 with Quantity 7. x.Key.Value throws on a
                        // null StockID, and the catch below reports it.
                        lvwList.ItemsSource = result.GroupBy(x => x.StockID).Select(x => new { StockID = x.Key, Quantity = x.Sum(g => g.Quantity),
                            StockName = Data.BusinessLayer.GetStocks().Where(s => s.ID == x.Key.Value.ToString()).FirstOrDefault()?.Name ?? ""
                        }).ToList();
                        // Display each stockbalance
                    }
                    else
                    {
                        lvwList.ItemTemplate = new DataTemplate(typeof(StockBalanceDetailsContextActionsCell));
                        var result2 = await sync.GetStockBalance(Function.ParseInteger(txtStcID.Text), null,lblProdID.Text);
                        // Sums per location and sorts by location. Example: rows (A2, 1), (A1, 2)
                        // and (A2, 3) give A1 with 2, then A2 with 4. StockLocation must stay the
                        // first property, because the tap handler reads it from ToString.
                        lvwList.ItemsSource = result2.GroupBy(x => x.StockLocation).Select(x => new { StockLocation = x.Key, Quantity = x.Sum(g => g.Quantity) }).OrderBy(x => x.StockLocation).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert(this.T("StockBalance"), ex.Message, T("Ok"));
            }
            // Reached after success and after a reported failure, so the list reappears either
            // way.
            model.IsBusy = false;
        }

        void cmbStc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the text before the first '.' and reloads. For example, "12. Main" gives "12",
            // and index 0 gives "0" and the summary view.
            string comboitem = cmbStc.Items[cmbStc.SelectedIndex].ToString();
            int index = comboitem.IndexOf('.');
            txtStcID.Text = comboitem.Substring(0, index);
            GetStockBalance();
        }

        protected override void OnPopped()
        {
            // Completes the caller's task with the tapped location or null. SetResult throws if
            // the task was already completed.
            tcs.SetResult(sb);
        }

    }

    /// <summary>
    /// Summary-list row: "StockID. StockName" on the left and the summed Quantity on the right,
    /// bound by name to the anonymous rows built in GetStockBalance.
    /// </summary>
    public class StockBalanceSumContextActionsCell : ViewCell
    {
        public StockBalanceSumContextActionsCell()
        {
            var stockid = new Label
            {
                FontSize = FontSize.Small,
            };

            // Fixed separator between the two bound labels, so the row reads like the picker's
            // "ID. Name" entries.
            var dot = new Label
            {
                FontSize = FontSize.Small,
                Text = ". "
            };
            stockid.SetBinding(Label.TextProperty, "StockID");

            var stockdesc = new Label
            {
                FontSize = FontSize.Small,
            };
            stockdesc.SetBinding(Label.TextProperty, "StockName");

            var stockStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children ={
                    stockid,dot,stockdesc
                }
            };

            var number = new Label
            {
                FontSize = FontSize.Small,
            };
            number.SetBinding(Label.TextProperty, "Quantity");
            var quantityStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children = { number }
            };

            // Create the layout and add the new Label
            var content = new StackLayout
            {
                Padding = new Thickness(10, 3, 10, 3),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children ={
                    stockStack, quantityStack
                }
            };

            View = content;
        }
    }

    /// <summary>
    /// Per-location row: StockLocation on the left, summed Quantity on the right.
    /// </summary>
    public class StockBalanceDetailsContextActionsCell : ViewCell
    {
        public StockBalanceDetailsContextActionsCell()
        {
            var location = new Label
            {
                FontSize = FontSize.Small,
            };
            location.SetBinding(Label.TextProperty, "StockLocation");
            var locationStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = {
                    location
                }
            };

            var number = new Label
            {
                FontSize = FontSize.Small,
            };
            number.SetBinding(Label.TextProperty, "Quantity");
            var quantityStack = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Children = { number }
            };

            // Create the layout and add the new Label
            var content = new StackLayout
            {
                Padding = new Thickness(10, 3, 10, 3),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { locationStack, quantityStack }
            };

            View = content;
        }
    }
}
