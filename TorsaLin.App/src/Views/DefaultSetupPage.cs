/*
 * Edits the default stock ID stored locally under "Stock.Default". The terminal setting
 * "Stock.Type" decides how the ID is entered: typed into txtStcID (0) or chosen from cmbStc (1,
 * also passed as the default). cmbStc's entries read "<ID>. <Name>" after a leading placeholder.
 * In either case txtStcID.Text holds the value: picking a stock copies its ID prefix into it, and
 * OnAppearing maps the stored ID back to a picker entry. Saving, from the toolbar or
 * Button4Clicked, writes txtStcID.Text and closes the page.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using TorsaLin.ViewModels;
using TorsaLin.Data;

namespace TorsaLin.Views
{
    internal class DefaultSetupPage : BaseView
    {
        private Grid gridEntry;
        private Entry txtStcID;
        private Picker cmbStc;

        public DefaultSetupPage()
        {
            BindingContext = new BaseViewModel { Title = T("DefaultValues") };

            // r is the grid row for the next label and input pair; the stock row uses row 0.
            int r = 0;

            gridEntry = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 10,
                RowSpacing = 0,
                Padding = new Thickness(10),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                }
            };

            txtStcID = new Entry { FontSize = FontSize.Small, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center };
            cmbStc = new Picker { Title = T("Stock"), VerticalOptions = LayoutOptions.CenterAndExpand };
            cmbStc.SelectedIndexChanged += cmbStc_SelectedIndexChanged;

            gridEntry.Children.Add(new Label { Text = L10N.GetText("StcID") + ":", VerticalOptions = LayoutOptions.CenterAndExpand, FontSize = FontSize.Small }, 0, r);

            // For any value other than 0 or 1, no input is placed beside the label.
            switch (TerminalConfiguration.System.GetInteger("Stock.Type", 1))
            {
                //text field
                case 0:
                    gridEntry.Children.Add(txtStcID, 1, r);
                    break;
                //combobox
                case 1:
                    // Index 0 is the placeholder, so cmbStc_SelectedIndexChanged and OnAppearing
                    // both treat stocks as starting at index 1.
                    cmbStc.Items.Add(T("NoneSelected"));
                    foreach (var stc in Data.BusinessLayer.GetStocks())
                    {
                        // The ID comes before the first '.', which is where it is later cut back
                        // out; stock 12 named Van becomes "12. Van".
                        cmbStc.Items.Add(stc.ID + ". " + stc.Name);
                    }
                    gridEntry.Children.Add(cmbStc, 1, r);
                    break;
            }

            r++;

            var stack = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                Children =
                {
                    gridEntry
                }
            };

            
            Content = stack;
            string icon = Icons.Toolbar.Save;

            ToolbarItems.Add(new ToolbarItem(T("Save"), icon, () => 
            {
                btnSave_Clicked(null, null);
            }, ToolbarItemOrder.Default, 0));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The picker is reset before the stored ID is loaded. A change of index runs
            // cmbStc_SelectedIndexChanged, which would otherwise blank txtStcID after the load.
            cmbStc.SelectedIndex = 0;

            txtStcID.Text = Application.Instance.LocalConfiguration.GetString("Stock.Default", "");

            // Matching compares the exact text before the first '.'. With entries placeholder, "3.
            // Main" and "12. Van", a stored "12" selects index 2, while "1" matches neither and
            // the picker stays on the placeholder.
            for (int i = 1; i < cmbStc.Items.Count; i++)
            {
                var item = cmbStc.Items[i];
                var n = item.IndexOf('.');

                if (txtStcID.Text == item.Substring(0, n))
                {
                    cmbStc.SelectedIndex = i;
                    break;
                }
            }
        }

        private void cmbStc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both index 0 (the placeholder) and -1 (no selection) clear the ID.
            if (cmbStc.SelectedIndex > 0)
            {
                var item = cmbStc.Items[cmbStc.SelectedIndex];
                var n = item.IndexOf('.');
                txtStcID.Text = item.Substring(0, n);
            }
            else
            {
                txtStcID.Text = "";
            }
        }

        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            // The toolbar item and the Button4 path run the same save routine.
            await Button4Clicked();
        }

        protected override async Task Button4Clicked()
        {
            Application.Instance.LocalConfiguration.SetString("Stock.Default", txtStcID.Text);

            await Navigation.PopAsync();
        }
    }
}
