/*
 * Opens a dialog page without animation and hands it a TaskCompletionSource. The push is not
 * awaited; the returned task completes only when the page sets the source's result.
 */
using System.IO;
using System.Threading.Tasks;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages.Views;
using Xamarin.Forms;

namespace TorsaLin.Pages {
	public static class Dialogs {

		public static Task<Stream> Signature(INavigation navigation) {
			var tcs = new TaskCompletionSource<Stream>();
			navigation.PushAsync(new SignatureView(tcs), false);
			return tcs.Task;
		}

		public static Task<IUser> ChooseUser(INavigation navigation) {
			var tcs = new TaskCompletionSource<IUser>();
			navigation.PushAsync(new ChooseUserPage(tcs), false);
			return tcs.Task;
		}
	}
}
