/*
 * Shows the price matrix for one product and reports back to its caller through a task. The caller
 * passes a TaskCompletionSource and a query. The page shows the product's ID and name above a list
 * of quantity ranges with their prices, and it completes the task with null when it is popped.
 * Loading happens in OnAppearing rather than in the constructor, so the product and its matrices
 * are read again from BusinessLayer each time the page appears.
 */
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.ViewModels;
using Xamarin.Forms;
using System.Collections.Generic;

namespace TorsaLin.Pages.Views
{
    class PriceMatrixViewPage : TorsaLin.Views.BaseView
    {

        private Label lblProdID;
        private Label lblProdNm;
        private ListView lvwList;
        IsBusyViewModel model;
        /// <summary>
        /// In this class it is completed only with null, on pop, so an awaiting caller learns only
        /// that the page has closed.
        /// </summary>
        TaskCompletionSource<PriceMatrix> tcs;
        IList<PriceMatrix> items;
        PriceMatrixQuery pricematrixquery;

        public PriceMatrixViewPage(TaskCompletionSource<PriceMatrix> tcs, PriceMatrixQuery pricematrixquery)
        {
            this.tcs = tcs;
            this.pricematrixquery = pricematrixquery;

            model = new IsBusyViewModel{ Title = T("PriceMatrix")};
            BindingContext = model;

            lblProdID = new Label
            {
                Text = "-",
                FontSize = FontSize.Medium,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            lblProdNm = new Label
            {
                Text = "-",
                FontSize = FontSize.Medium,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };

            StackLayout ProdContent = new StackLayout()
            {
                Padding = new Thickness(8, 8),
                Orientation = StackOrientation.Vertical,                
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    lblProdID,
                    lblProdNm}
            };


            lvwList = new ListView();
            lvwList.SetBinding(View.IsVisibleProperty, "IsBusy", converter: new ValueConverters.NegateBooleanConverter());
            lvwList.HasUnevenRows = true;
            lvwList.ItemTemplate = new DataTemplate(typeof(PriceMatrixContextActionsCell));

            StackLayout content = new StackLayout
            {
                Children =
                {
                    ProdContent,
                    lvwList
                }
            };

            Content = content;
        }


        protected override void OnAppearing()
        {

            base.OnAppearing();

            // The query's ProductID must resolve to a product, since its ID and Name are read
            // without a null check.
            var product = BusinessLayer.GetProductByID(pricematrixquery.ProductID);

            lblProdID.Text = product.ID;
            lblProdNm.Text = product.Name;

            // Reassigning ItemsSource on each appearance replaces the list contents with the
            // latest query results when the page returns to view.
            items = BusinessLayer.GetPriceMatrices(pricematrixquery);

            lvwList.ItemsSource = items;
        }

        protected override void OnPopped()
        {
            // SetResult throws if the task is already completed, so the page must be popped only
            // once per TaskCompletionSource.
            tcs.SetResult(null);
        }
    }

    /// <summary>
    /// Row template for one PriceMatrix entry: the quantity range on the left, shown as MinQty, a
    /// literal " &lt; " separator and MaxQty, with Price1 pushed to the right.
    /// </summary>
    public class PriceMatrixContextActionsCell : ViewCell
    {

        public PriceMatrixContextActionsCell()
        {
            Label lblMinQty = new Label
            {
                FontSize = FontSize.Small,
            };
            lblMinQty.SetBinding(Label.TextProperty, "MinQty");

            Label separatorQty = new Label
            {
                FontSize = FontSize.Small,
                Text = " < "
            };

            Label lblMaxQty = new Label
            {
                FontSize = FontSize.Small,
            };
            lblMaxQty.SetBinding(Label.TextProperty, "MaxQty");



            // StartAndExpand here and EndAndExpand on the price column split the row's spare
            // width, so the range stays at the left edge and the price at the right.
            StackLayout quantityStackLayout = new StackLayout() { Padding = new Thickness(0, 0, 0, 0), Spacing = 0, Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.StartAndExpand };
            quantityStackLayout.Children.Add(lblMinQty);
            quantityStackLayout.Children.Add(separatorQty);
            quantityStackLayout.Children.Add(lblMaxQty);

            Label labelPrice = new Label
            {
                FontSize = FontSize.Small,
            };
            labelPrice.SetBinding(Label.TextProperty, "Price1");

            StackLayout priceStackLayout = new StackLayout() { Padding = new Thickness(0, 0, 0, 0), Spacing = 0, HorizontalOptions = LayoutOptions.EndAndExpand };
            priceStackLayout.Children.Add(labelPrice);


            StackLayout rowStackLayout = new StackLayout()
            {
                Padding = new Thickness(10, 3, 10, 3),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children = { quantityStackLayout, priceStackLayout }
            };

            View = rowStackLayout;
        }

    }
}
