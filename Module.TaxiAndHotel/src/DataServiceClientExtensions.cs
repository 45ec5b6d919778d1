using System;
using TorsaLin.Helpers;
using GARRETRA.DataService.Client;

namespace Module.TaxiAndHotel
{
    /// <summary>
    /// Setup of the GARRETRA data service client, taken from the TorsaLin app configuration.
    /// </summary>
    static class DataServiceClientExtensions
    {
        internal static void Initialize(this DataServiceClient client)
        {
            // Assumes the configuration is a SolviToConfiguration; any other type makes
            // torsaLinAppConfig null and the next line throws.
            var torsaLinAppConfig = Settings.AppConfiguration as TorsaLin.SolviToConfiguration;
            var torsaLinDataServiceUri = new Uri(torsaLinAppConfig.Uri);
            var dataServiceUri = $"{torsaLinDataServiceUri.Scheme}://{torsaLinDataServiceUri.Host}:{torsaLinDataServiceUri.Port}/garretra/dataservice";
            // A missing user or terminal ID is sent as 0.
            client.Initialize(dataServiceUri, torsaLinAppConfig.ClientName, torsaLinAppConfig.ClientPassword, torsaLinAppConfig.UserID ?? 0, torsaLinAppConfig.TerminalID ?? 0);
        }
    }
}
