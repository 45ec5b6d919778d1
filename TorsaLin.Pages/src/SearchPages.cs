/*
 * Static helpers that open the app's search, list and view pages, without animation except for the
 * list pages, which use the default. Most create a TaskCompletionSource, pass it to the new page
 * and return its task without awaiting the push, so callers await the user's choice rather than
 * the navigation. The config and callback overloads instead return the push task and deliver
 * results through the callback.
 */
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages.Views;
using Xamarin.Forms;
using TorsaLin.DataService.Objects;
using Package = SolviTo.Business.Models.Package;
using System.Collections.Generic;

namespace TorsaLin.Pages {
	public static class SearchPages {

		/// <summary>
		/// Wraps the limit and callback in a single-product search config and delegates to the
		/// config overload.
		/// </summary>
		public static Task ProductSearch(INavigation navigation, ProductLimit limit, System.Action<Product> callback) {
			var config = new ProductSearchPage.ProductSearchPageConfig();
			config.Limit = limit;
			config.Callback = callback;
			return ProductSearch(navigation, config);
		}

		public static Task ProductsSearch(INavigation navigation, ProductSearchPage.ProductsSearchPageConfig config) {
			return navigation.PushAsync(new ProductSearchPage(config), false);
		}

		/// <summary>
		/// The returned task finishes when the page is pushed, not when a product is picked.
		/// </summary>
		public static Task ProductSearch(INavigation navigation, ProductSearchPage.ProductSearchPageConfig config) {
			return navigation.PushAsync(new ProductSearchPage(config), false);
		}

		public static Task<Product> ProductSearchMany(INavigation navigation) {
			var tcs = new TaskCompletionSource<Data.Objects.Product>();
			navigation.PushAsync(new ProductSearchManyPage(tcs), false);
			return tcs.Task;
		}

		public static Task<Product> ProductSearchOne(INavigation navigation) {
			var tcs = new TaskCompletionSource<Data.Objects.Product>();
			navigation.PushAsync(new ProductSearchOnePage(tcs), false);
			return tcs.Task;
		}

		/// <summary>
		/// Reads the "ProductSearchAdvanced.Type" setting, defaulting to 0. A value of 0 opens the
		/// single-pick page and 1 the multi-pick page; any other value pushes no page and leaves
		/// the source unset.
		/// </summary>
		public static Task<Product> ProductSearchAdvanced(INavigation navigation) {
			var tcs = new TaskCompletionSource<Data.Objects.Product>();
			if (TerminalConfiguration.System.GetInteger("ProductSearchAdvanced.Type", 0) == 0)
				navigation.PushAsync(new ProductSearchOnePage(tcs), false);
			else if (TerminalConfiguration.System.GetInteger("ProductSearchAdvanced.Type", 0) == 1)
				navigation.PushAsync(new ProductSearchManyPage(tcs), false);
			return tcs.Task;
		}

		/// <summary>
		/// A null query becomes an empty CustomerQuery, and the count runs off the UI thread. When
		/// exactly one customer matches, it is fetched and returned without showing any page. Zero
		/// or several matches push the search page and await the user's choice.
		/// </summary>
		public static async Task<Customer> CustomerSearch(INavigation navigation, CustomerQuery customerQuery = null) {
			var tcs = new TaskCompletionSource<Customer>();
			if (customerQuery == null) customerQuery = new CustomerQuery();
			if (await Task.Run(() => { return BusinessLayer.CountCustomers(customerQuery); }) == 1) {
				return (await Task.Run(() => { return BusinessLayer.GetCustomers(customerQuery, 1, 0, CustomerOrderBy.AccountNo); }))[0];
			} else {
				await navigation.PushAsync(new CustomerSearchPage(tcs, customerQuery), false);
				return await tcs.Task;
			}
		}

		/// <summary>
		/// This callback variant always pushes the page, with no count shortcut, and returns only
		/// the push task.
		/// </summary>
		public static Task CustomerSearch(INavigation navigation, System.Action<Customer> callback) {
			return navigation.PushAsync(new CustomerSearchPage(callback), false);
		}

		public static Task<Supplier> SupplierSearch(INavigation navigation) {
			var tcs = new TaskCompletionSource<Supplier>();
			navigation.PushAsync(new SupplierSearchPage(tcs), false);
			return tcs.Task;
		}

		public static Task<PriceMatrix> PriceMatrixView(INavigation navigation, PriceMatrixQuery pricematrixquery) {
			var tcs = new TaskCompletionSource<PriceMatrix>();
			navigation.PushAsync(new PriceMatrixViewPage(tcs, pricematrixquery), false);
			return tcs.Task;
		}

		/// <summary>
		/// stockid defaults to "0" when the caller gives none.
		/// </summary>
		public static Task<StockBalance> StockBallanceView(INavigation navigation, Product product, string stockid = "0") {
			var tcs = new TaskCompletionSource<StockBalance>();
			navigation.PushAsync(new StockBalanceViewPage(tcs, product, stockid), false);
			return tcs.Task;
		}

		public static Task<Product> ProductListPage(INavigation navigation, IList<Product> products) {
			var tcs = new TaskCompletionSource<Product>();
			navigation.PushAsync(new ProductListPage(tcs, products));
			return tcs.Task;
		}

		/// <summary>
		/// Same as the non-generic overload, but also passes typeof(T), constrained to a Cell
		/// subtype, to the page.
		/// </summary>
		public static Task<Product> ProductListPage<T>(INavigation navigation, IList<Product> products) where T : Cell {
			var tcs = new TaskCompletionSource<Product>();
			navigation.PushAsync(new ProductListPage(tcs, products, typeof(T)));
			return tcs.Task;
		}

		public static Task<Customer> CustomerListPage(INavigation navigation, IList<Customer> customers) {
			var tcs = new TaskCompletionSource<Customer>();
			navigation.PushAsync(new CustomerListPage(tcs, customers));
			return tcs.Task;
		}

		public static Task<Customer> CustomerListPage<T>(INavigation navigation, IList<Customer> customers) where T : Cell {
			var tcs = new TaskCompletionSource<Customer>();
			navigation.PushAsync(new CustomerListPage(tcs, customers, typeof(T)));
			return tcs.Task;
		}

		public static Task<Stock> StockListPage(INavigation navigation, IList<Stock> stocks) {
			var tcs = new TaskCompletionSource<Stock>();
			navigation.PushAsync(new StockListPage(tcs, stocks));
			return tcs.Task;
		}

		public static Task <Address > AddressListPage (INavigation navigation, IList<Address> addresses)
		{
			var tcs = new TaskCompletionSource<Address>();
			navigation.PushAsync(new AddressListPage(tcs, addresses));
			return tcs.Task;
		}

		/// <summary>
		/// The default delivery type goes to the page alongside the source.
		/// </summary>
		public static Task<OrderDeliveryType> OrderDeliveryTypeListPage(INavigation navigation,OrderDeliveryType defaultorderdeliverytype)
		{
			var tcs = new TaskCompletionSource<OrderDeliveryType>();
			navigation.PushAsync(new OrderDeliveryTypeListPage(tcs, defaultorderdeliverytype));
			return tcs.Task;
		}

		/// <summary>
		/// The source yields a whole list of packages rather than a single item.
		/// </summary>
		public static Task<List<Package>> PackageListPage(INavigation navigation, List<Package> packages)
		{
			var tcs = new TaskCompletionSource<List<Package>>();
			navigation.PushAsync(new PackageListPage(tcs, packages));
			return tcs.Task;
		}
	}
}
