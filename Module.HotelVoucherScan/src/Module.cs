using System;
using System.Diagnostics;
using TorsaLin;
using TorsaLin.DataService;
using TorsaLin.DataService.Views;
using TorsaLin.Helpers;
using Module.HotelVoucherScan.Views;
using GARRETRA.DataService.Client;
using Xamarin.Forms;
using BRIRIVO.Common;

namespace Module.HotelVoucherScan
{
    public class Module : BaseModule<Module>
    {
        public BusinessProvider BusinessProvider { get; private set; }
        public DataServiceClient DataServiceClient { get; private set; }

        public Module(IApplication application) : base(application)
        {
        }

        /// <summary>
        /// Each read of RootPage builds a new login page.
        /// </summary>
        public override Page RootPage => new BusinessProviderLoginPage(savePassword: false, autologin: false)
        {
            Connected = (provider, stock) =>
            {
                // The provider is stored before the client is built, so it is set even if
                // initialization throws.
                this.BusinessProvider = provider;

                this.DataServiceClient = new DataServiceClient()
                {
                    OnDebug = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}"),
                    OnError = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}"),
                    OnWarning = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}")
                };

                this.DataServiceClient.Initialize();

                return new RootPage();
                     
            }
        };
    }

    static class DataServiceClientExtensions
    {
        internal static void Initialize(this DataServiceClient client)
        {
            // The as-cast yields null when the configuration is another type, and reading c.Uri
            // then throws.
            var c = Settings.AppConfiguration as SolviToConfiguration;
            var url = new Uri(c.Uri);
            var uri = $"{url.Scheme}://{url.Host}:{url.Port}/garretra/dataservice";
            // A missing user or terminal ID is passed as 0.
            client.Initialize(uri, c.ClientName, c.ClientPassword, c.UserID ?? 0, c.TerminalID ?? 0);
        }
    }
}
