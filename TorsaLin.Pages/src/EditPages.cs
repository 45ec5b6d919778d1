/*
 * Opens the product edit page without animation, passing the product looked up by productId and an
 * optional delete callback. The returned task completes once the page sets the source's result.
 */
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Pages.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages {
	public static class EditPages {

		public static Task<Data.Objects.Product> ProductEdit(INavigation navigation, string productId = null, System.Action deleteCallback = null) {
			var tcs = new TaskCompletionSource<Data.Objects.Product>();
			navigation.PushAsync(new ProductEditPage(tcs, BusinessLayer.GetProductByID(productId), deleteCallback), false);
			return tcs.Task;
		}
	}
}
