/*
 * Shows a list of products and reports the one the user taps through the TaskCompletionSource
 * passed in. The result is set when the page is popped, so the awaiting caller resumes only after
 * navigation back.
 */
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages.Elements;
using TorsaLin.ViewModels;
using TorsaLin.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    class ProductListPage : BaseView
    {
        ListView lvwList;
        TaskCompletionSource<Product> tcs;
        Product _selectedProduct;

        /// <summary>
        /// The caller keeps tcs and awaits its Task. The optional itemTemplate replaces
        /// ProductViewCell as the cell type.
        /// </summary>
        public ProductListPage(TaskCompletionSource<Product> tcs, IList<Product> products, System.Type itemTemplate = null)
        {
            this.tcs = tcs;
            BindingContext = new BaseViewModel { Title = T("ChooseProduct") };

            this.lvwList = new ListView
            {
                ItemTemplate = new DataTemplate(itemTemplate ?? typeof(ProductViewCell)),
                HasUnevenRows = true,
                ItemsSource = products
            };
            this.lvwList.ItemTapped += async (s, e) =>
            {
                // Stores the tapped item before popping without animation, because the result is
                // delivered in OnPopped, not here.
                _selectedProduct = e.Item as Product;
                await Navigation.PopAsync(false);
            };
            this.Content = this.lvwList;
        }

        protected override void OnPopped()
        {
            // Completes with _selectedProduct, which is null if no item was tapped. SetResult
            // throws if the task has already been completed.
            this.tcs.SetResult(this._selectedProduct);
        }
    }
}
