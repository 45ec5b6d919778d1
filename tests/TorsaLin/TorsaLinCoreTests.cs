/*
 * Checks terminal services that work on shared static state, namely the INI text in
 * Settings.TerminalConfiguration, the localisation table and stored settings, along with hashing
 * and binding converters. A test that changes the configuration writes the text and then calls
 * TerminalConfiguration.Reload before it reads any section. The xUnit collection keeps these tests
 * from running in parallel with others in the same collection, and each test gets a TestApp that
 * is disposed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Plugin.Settings;
using Syvidex.Barcodes;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Helpers;
using TorsaLin.ValueConverters;
using BrinoRix.Tests.Common;
using Xunit;
using Color = Xamarin.Forms.Color;

namespace BrinoRix.Tests.TorsaLin
{
    [Collection(TestApp.Name)]
    public class TorsaLinCoreTests : IDisposable
    {
        // Settings.TerminalConfiguration reads Device.RuntimePlatform: the test app sets the platform up.
        private readonly TestApp _app = new TestApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void TerminalConfigurationReadsTypedValuesOfItsSections()
        {
            Settings.TerminalConfiguration = "[System]\r\nRfid.Reader.Type=2\r\nScanner.Enabled=true\r\nWeight=1.5\r\n[Modules]\r\nMenu.Columns=3";
            // Reload parses the new text into the System and Modules sections that are read below.
            TerminalConfiguration.Reload();

            Assert.Equal(2, TerminalConfiguration.System.GetInteger("Rfid.Reader.Type"));
            Assert.True(TerminalConfiguration.System.GetBoolean("Scanner.Enabled"));
            Assert.Equal(1.5, TerminalConfiguration.System.GetDouble("Weight"));
            // Keys belong to their own section, so a Modules key is absent from System and the
            // given default comes back.
            Assert.Equal("none", TerminalConfiguration.System.GetString("Menu.Columns", "none"));
            Assert.Equal(3, TerminalConfiguration.Modules.GetInteger("Menu.Columns"));
        }

        [Fact]
        public void BarcodeParserEngineFollowsTerminalConfiguration()
        {
            // A parser is switched on by a key made of its full type name, and its own options use
            // that name as a prefix.
            Settings.TerminalConfiguration = "[System]\r\nBarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser=true\r\nBarcodeParser.Syvidex.Barcodes.GS1128BarcodeParser.RequireAim=false";
            TerminalConfiguration.Reload();

            var engine = new BarcodeParserManager().CreateEngine(BarcodeDataType.Product);

            // The GTIN parser is not enabled here, so only GS1-128 and the default Product parser
            // appear, in that order.
            Assert.Equal(new[] { typeof(GS1128BarcodeParser), typeof(DefaultBarcodeParser) }, engine.Parsers.Select(p => p.GetType()));
            // With RequireAim off no symbology prefix is needed: AI 01 takes the next 14 digits
            // and AI 10 takes the rest, ABC.
            Assert.Equal("ABC", engine.Parse("010703801000006010ABC").GetData(BarcodeDataType.Batch));
            Assert.Equal("HELLO", engine.Parse("HELLO").GetData(BarcodeDataType.Product));
        }

        [Fact]
        public void L10NLoadsTheCustomLanguageSectionOfTheTerminalConfiguration()
        {
            Settings.TerminalConfiguration = "[CustomLanguage:en]\r\n# comment\r\nTorsaLinTest.Greeting=\"Hello\\nthere\"";

            // No Reload is called before this; the quoted value loses its quotes, and its
            // backslash-n escape becomes Environment.NewLine.
            L10N.LoadCustomLanguage();

            Assert.Equal("Hello" + Environment.NewLine + "there", L10N.GetText("TorsaLinTest.Greeting"));
        }

        [Fact]
        public void L10NFallsBackToTheKeyAfterItsFirstDot()
        {
            L10N.Load(new Dictionary<string, string> { { "TorsaLinTest.Known", "Known text" } });

            Assert.Equal("Known text", L10N.GetText("TorsaLinTest.Known"));
            // An unknown key returns only its text after the first dot, so later dots and
            // placeholders are kept, and null gives an empty string.
            Assert.Equal("Unknown key", L10N.GetText("TorsaLinTest.Unknown key"));
            Assert.Equal("Count {0}.", L10N.GetText("TorsaLinTest.Count {0}."));
            Assert.Equal(string.Empty, L10N.GetText(null));
        }

        [Fact]
        public void AppConfigurationRoundTripsThroughIni()
        {
            var ini = "[SolviTo]\r\nURL=https://host/SolviTo/DataService\r\nClient=Client AS\r\nPassword=pw\r\nUserID=0\r\nTerminalID=7\r\nUserName=user\r\nUserPassword=secret\r\nUserMode=externaluser";

            // Parse picks the configuration type from the INI text, and parsing the ToIni output
            // again must give identical INI.
            var configuration = (SolviToConfiguration)AppConfigurationHelper.Parse(ini);
            var again = (SolviToConfiguration)AppConfigurationHelper.Parse(configuration.ToIni());

            // A UserID of 0 is read as no user, and the lowercase user mode still maps to
            // ExternalUser.
            Assert.Null(configuration.UserID);
            Assert.Equal(configuration.ToIni(), again.ToIni());
            Assert.Equal(("https://host/SolviTo/DataService", "Client AS", (int?)7, "secret", UserMode.ExternalUser), (again.Uri, again.ClientName, again.TerminalID, again.UserPassword, again.UserMode));
            Assert.IsType<RalveNixConfiguration>(AppConfigurationHelper.Parse(new RalveNixConfiguration(null).ToIni()));
            Assert.Null(AppConfigurationHelper.Parse(string.Empty));
        }

        [Fact]
        public void SettingsAreKeptAcrossANewStoreInstance()
        {
            var keys = new[] { "UpdateTimeKey0", "UpdateTimeKey1", "UpdateTimeKey2", "UpdateErrorKey" };
            // These keys live in the shared settings store, so their values are saved first and
            // written back in finally.
            var saved = keys.Select(k => CrossSettings.Current.GetValueOrDefault(k, (string)null)).ToArray();
            try
            {
                foreach (var seconds in new[] { 10, 20, 31 })
                    Settings.ApproxUpdateTime = TimeSpan.FromSeconds(seconds);

                var store = new SettingsImplementation();

                // The fresh store reads back the three times as whole seconds, and the error key
                // holds 10; the getter then reports 30 s, which is none of the stored values.
                Assert.Equal(new[] { 10, 20, 31, 10 }, keys.Select(k => store.GetValueOrDefault(k, 0)));
                Assert.Equal(TimeSpan.FromSeconds(30), Settings.ApproxUpdateTime);
            }
            finally
            {
                for (int i = 0; i < keys.Length; i++)
                    CrossSettings.Current.AddOrUpdateValue(keys[i], saved[i]);
            }
        }

        [Fact]
        public void CryptographyGivesLowercaseHexHashes()
        {
            var abc = Encoding.ASCII.GetBytes("abc");

            // Both digests of the ASCII bytes of abc come back as lowercase hex strings.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new Cryptography().ComputeHashMD5(abc));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", new Cryptography().ComputeHashSHA256(abc));
        }

        [Fact]
        public void ValueConvertersMapBindingValues()
        {
            // Calls each converter the way a binding would, with no parameter and the invariant
            // culture.
            object Convert(Xamarin.Forms.IValueConverter converter, object value) => converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture);

            Assert.Equal(false, Convert(new NegateBooleanConverter(), true));
            Assert.Equal(true, Convert(new NegateBooleanConverter(), false));
            // By default the converter gives true for non-empty text; passing true inverts it, so
            // null gives true and x gives false.
            Assert.Equal(new object[] { false, true, true, false }, new object[] { Convert(new StringEmptyConverter(), ""), Convert(new StringEmptyConverter(), "x"), Convert(new StringEmptyConverter(true), null), Convert(new StringEmptyConverter(true), "x") });
            // The first colour is used for false and the second for true.
            Assert.Equal(Color.Green, Convert(new BooleanToColorConverter(Color.Red, Color.Green), true));
            Assert.Equal(Color.Red, Convert(new BooleanToColorConverter(Color.Red, Color.Green), false));
            Assert.Equal(Color.Blue, Convert(new BadgeColorToColor(), BadgeColor.Blue));
            Assert.Equal(Color.Transparent, Convert(new BadgeColorToColor(), BadgeColor.Transparent));
            Assert.Equal(Color.White, Convert(new BadgeColorToTextColor(), BadgeColor.Red));
        }
    }
}
