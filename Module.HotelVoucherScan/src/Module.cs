/*
 * Builds the module's entry page, a login page whose Connected callback stores the business
 * provider, creates a data-service client that logs to debug output, initializes it from the app
 * configuration and returns the root page. The extension method derives the data-service address
 * from the configured URI.
 */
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
        /// An expression-bodied property, so each read builds a new login page.
        /// </summary>
        public override Page RootPage => new BusinessProviderLoginPage(savePassword: false, autologin: false)
        {
            Connected = (provider, stock) =>
            {
                this.BusinessProvider = provider;

                this.DataServiceClient = new DataServiceClient()
                {
                    OnDebug = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}"),
                    OnError = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}"),
                    OnWarning = msg => System.Diagnostics.Debug.WriteLine($"[DataService] {msg}")
                };

                // Runs before the root page is returned, so the client is set up by the time that
                // page is created.
                this.DataServiceClient.Initialize();

                return new RootPage();
                     
            }
        };
    }

    static class DataServiceClientExtensions
    {
        internal static void Initialize(this DataServiceClient client)
        {
            // The as-cast yields null when the configuration is another type, and reading
            // configuration.Uri then throws.
            var configuration = Settings.AppConfiguration as SolviToConfiguration;
            var solviToUri = new Uri(configuration.Uri);
            // Keeps only the scheme, host and port of the configured URI and appends a fixed path.
            var dataServiceUri = $"{solviToUri.Scheme}://{solviToUri.Host}:{solviToUri.Port}/garretra/dataservice";
            // A missing user or terminal ID is passed as 0.
            client.Initialize(dataServiceUri, configuration.ClientName, configuration.ClientPassword, configuration.UserID ?? 0, configuration.TerminalID ?? 0);
        }
    }
}
