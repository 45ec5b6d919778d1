using System;
using SolviTo.DataService;
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Xamarin.Forms;

namespace TorsaLin.DataService
{
    /// <summary>
    /// Sets up its own BusinessClient connection in the same way SolviToProvider sets up its
    /// wrapped client, but as a subclass rather than a wrapper.
    /// </summary>
    public class BusinessProvider : BusinessClient
    {
        public BusinessProvider(SolviToConfiguration configuration)
        {
            var uri = configuration.Uri;
            var clientName = configuration.ClientName;
            var clientPassword = configuration.ClientPassword;
            var applicationCode = ProductInformation.ApplicationCode;
            var terminalId = configuration.TerminalID;

            OnWarning = s => Log.Warn(s);
            OnError = s => Log.Error(s);

            // The version check is turned off, so the client is not blocked on a mismatch. Instead
            // the mismatch flag is copied into shared state after each login.
            DisableVersionCheck = true;

            // This handler must be attached before Initialize so that no LoggedIn event is missed.
            LoggedIn += (s, e) => SolviToState.Instance.DataServiceTooOld = ((BaseClient)s).IsVersionMismatch;

            Initialize(
              uri: uri,
              clientName: clientName,
              clientPassword: clientPassword,
              applicationCode: applicationCode,
              deviceId: DependencyService.Get<IDeviceInfo>().DeviceID,
              version: Application.Options.Version,
              terminalId: terminalId);
        }
    }
}
