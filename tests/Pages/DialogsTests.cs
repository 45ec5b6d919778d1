/*
 * Tests the shared dialogs and views: the signature and user pickers, the product editor and the
 * product info view. Each dialog is started as a task, driven through the page it pushes on top,
 * and then awaited for its result. That result is null whenever the user cancels, goes back or
 * deletes.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using SignaturePad.Forms;
using TorsaLin.Data;
using TorsaLin.Pages;
using TorsaLin.Pages.Views;
using Xamarin.Forms;
using Xunit;
using static BrinoRix.Tests.Pages.PagesHost;

namespace BrinoRix.Tests.Pages
{
    [Collection(TestApp.Name)]
    public class DialogsTests
    {
        [Fact]
        public async Task SignatureAndChooseUser_ReturnWhatTheUserGave_OrNullOnCancelOrBack()
        {
            using (var host = await Start())
            {
                var signature = Dialogs.Signature(host.Navigation);
                Find<SignaturePadView>(host.Top).Single().AddStroke(new[] { new Point(1, 1), new Point(20, 5) });
                Tap(host.Top, "Save");
                using (var png = await signature)
                {
                    var header = new byte[4];
                    png.Read(header, 0, 4);
                    // The saved signature is a PNG image, known by the first four bytes of the PNG
                    // signature.
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, header);
                }
                signature = Dialogs.Signature(host.Navigation);
                Tap(host.Top, "Cancel");
                // Cancel gives no stream at all.
                Assert.Null(await signature);

                var user = Dialogs.ChooseUser(host.Navigation);
                var search = Find<SearchBar>(host.Top).Single();
                // An empty search lists some users, nobody matches none, and test finds the user
                // tapped below.
                search.OnSearchButtonPressed();
                Assert.NotEmpty(List(host.Top).ItemsSource.Cast<object>());
                search.Text = "nobody";
                search.OnSearchButtonPressed();
                Assert.Empty(List(host.Top).ItemsSource.Cast<object>());
                search.Text = "test";
                search.OnSearchButtonPressed();
                TapRow(List(host.Top), x => true);
                Assert.Equal("Test User", (await user).Name);

                // With this setting a scanned chip picks the user: an unknown chip raises an alert
                // and the dialog waits for the next scan.
                Configure("ChooseUser.Type=1");
                user = Dialogs.ChooseUser(host.Navigation);
                Scan("999");
                Assert.Equal("UserWithChipIDNotFound", await host.UntilAlert(1));
                Scan("12345");
                Assert.Equal("Test User", (await user).Name);
                user = Dialogs.ChooseUser(host.Navigation);
                // Going back ends the dialog with null.
                host.Back();
                Assert.Null(await user);
            }
        }

        [Fact]
        public async Task ProductEdit_ReturnsTheEditedProductOnSave_AndNullOnBackOrDelete()
        {
            using (var host = await Start())
            {
                var edit = EditPages.ProductEdit(host.Navigation, "1001");
                // The editor shows product 1001's name and price, found here by their current
                // text.
                var name = Find<Entry>(host.Top).Single(x => x.Text == "Sandwich");
                name.Text = "Club sandwich";
                Find<Entry>(host.Top).Single(x => x.Text == "89").Text = "95";
                Tap(host.Top, "Save");
                var saved = await edit;
                // Saving returns the product with the new name and price and pops the editor,
                // leaving the root.
                Assert.Equal(("1001", "Club sandwich", (double?)95), (saved.ID, saved.Name, saved.Price1));
                Assert.Single(host.Navigation.NavigationStack);

                edit = EditPages.ProductEdit(host.Navigation, "1001");
                host.Back();
                Assert.Null(await edit);

                var deleted = false;
                // The callback passed here is what Delete in the toolbar menu calls, and the
                // dialog still returns null.
                edit = EditPages.ProductEdit(host.Navigation, "1001", () => deleted = true);
                Menu(host.Top, "Delete");
                Assert.Null(await edit);
                Assert.True(deleted);
            }
        }

        [Fact]
        public async Task ProductInfoView_ShowsPricesGroupsAndStock_OpensStockBalanceAndTheImage()
        {
            // The extra setting makes the view show price groups.
            using (var host = await Start("ProductInfo.PriceGroup.Show=true"))
            {
                var view = new ProductInfoView(BusinessLayer.GetProductByID("1001"), showStockQuantity: true);
                await host.Show(new ContentPage { Content = view });
                var labels = Find<Label>(view).Select(x => x.Text).ToList();
                Assert.Contains("89.00", labels);
                Assert.Contains("Flight sales", labels);
                // Stock arrives after the other labels, so it is waited for.
                await Until(() => Find<Label>(view).Any(x => x.Text == "25"));

                Tap(host.Top, "StockBalance");
                Assert.Equal("StockBalanceViewPage", host.Top.GetType().Name);
                host.Back();

                var image = Find<Image>(view).Single();
                // The image opens through its tap command as a modal page showing the same source.
                image.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);
                await Until(() => host.Navigation.ModalStack.Count == 1);
                var imagePage = (ImageViewPage)host.Navigation.ModalStack.Single();
                Assert.Same(image.Source, Find<Image>(imagePage).Single().Source);

                var web = await host.Show(new WebViewPage("Help", "http://127.0.0.1/help"));
                // The web page carries the title and address it was given.
                Assert.Equal(("Help", "http://127.0.0.1/help"), (web.Title, ((UrlWebViewSource)Find<WebView>(web).Single().Source).Url));
            }
        }
    }
}
