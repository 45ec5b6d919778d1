/*
 * Drives the DradaRex module end to end through a ModuleHost. A scanned boarding pass and a second
 * code fill the form, and a picker choice plus Next lead to a consent page. On that page the
 * Register button is checked against the consent switch and the signature pad. The registered
 * transaction is then read back from the server state. Disposing the host at the end of the using
 * block hides every shown page and stops the dialog answers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class DradaRexTests
    {
        [Fact]
        public async Task ASignedConsentedUpgrade_IsRegisteredWithItsSignature_AndNeedsBoth()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Open(new global::Module.DradaRex.Module(host), "Module.DradaRex");
                // The third Entry holds the passenger name; the reference is kept to see the scan
                // fill it and the registration clear it.
                var name = ModuleHost.Find<Entry>(root).ElementAt(2);
                ModuleHost.Scan(ModuleHost.OneLeg);
                // The digits after the prefix come back as Info2 in the sent transaction.
                ModuleHost.Scan("SAS EBB123456789");
                // Scans are handled asynchronously, so the test waits for the name before touching
                // the picker.
                await TestApp.Until(() => Task.FromResult(name.Text == "DOE/JOHN"));
                ModuleHost.Find<Picker>(root).Single().SelectedIndex = 1;
                ModuleHost.Tap(root, "Next");

                var page = await root.Top(2);
                var register = ModuleHost.Find<Button>(page).Single(x => x.Text == "Register");
                ModuleHost.Find<Entry>(page).Single().Text = "john@example.com";
                ModuleHost.Find<Switch>(page).Single().IsToggled = true;
                // E-mail and consent alone are not enough: Register also needs a signature stroke,
                // and turning consent off disables it again.
                Assert.False(register.IsEnabled);
                var pad = ModuleHost.Find<SignaturePadView>(page).Single();
                pad.AddStroke(new[] { new Point(5, 5), new Point(40, 20) });
                Assert.True(register.IsEnabled);
                ModuleHost.Find<Switch>(page).Single().IsToggled = false;
                Assert.False(register.IsEnabled);
                ModuleHost.Find<Switch>(page).Single().IsToggled = true;
                ModuleHost.Tap(page, "Register");

                // Until returns once at least one row exists; Single then also asserts that no
                // second row was queued.
                var sent = (await host.Until("Transactions", 1)).Single();
                Assert.Equal("Data registered", await host.UntilAlert(1));
                await root.Top(1);
                Assert.Equal(("Eurobonus Class Upgrade", "john@example.com", "123456789", "SK0012", "ABC123", "DOE/JOHN", "2001", 5000.0),
                    ((string)sent["Operation"]["ID"], (string)sent["Info1"], (string)sent["Info2"], (string)sent["Info3"], (string)sent["Batch"], (string)sent["SignatureName"], (string)sent["Product"]["ID"], (double)sent["Price"]));
                Assert.Equal((int)SolviTo.Business.TransactionType.Register, (int)sent["Type"]);
                // Only the first four bytes of the decoded Signature are compared.
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, Convert.FromBase64String((string)sent["Signature"]).Take(4));
                // After a successful registration the form is emptied for the next passenger.
                Assert.Equal("", name.Text);
            }
        }
    }
}
