/*
 * Base for providers that wrap one SolviTo client of type T, which the constructor creates and
 * initializes from a SolviToConfiguration plus device and version data. Subclasses await Login
 * before each request; it logs in once per provider instance, records success in a flag, and turns
 * a DataServiceException into a localized Exception. Status text goes to an optional OnStatus
 * callback, and disposing the provider disposes the client.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SolviTo.DataService;
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Xamarin.Forms;

namespace TorsaLin.DataService
{
    public abstract class SolviToProvider<T> : IDisposable
        where T: BaseClient, new()
    {
        /// <summary>
        /// Shared with subclasses, which send their requests through it after Login.
        /// </summary>
        protected readonly T _client;
        private readonly SolviToConfiguration _configuration;

        /// <summary>
        /// Set only after a successful login and never cleared, so later calls on the same instance
        /// skip the server; a failed attempt leaves it false and the next call tries again.
        /// </summary>
        private bool loggedIn;

        public Action<string> OnStatus;

        public SolviToProvider(SolviToConfiguration configuration)
        {
            _configuration = configuration;
            
            var uri = _configuration.Uri;
            var clientName = _configuration.ClientName;
            var clientPassword = _configuration.ClientPassword;
            var applicationCode = ProductInformation.ApplicationCode;
            var terminalId = _configuration.TerminalID;

            _client = new T
            {
                OnWarning = s => Log.Warn(s),
                OnError = s => Log.Error(s)
            };

            // The mismatch is recorded in SolviToState instead of failing the connection.
            _client.DisableVersionCheck = true;
            // Runs on each login of this client and overwrites the shared singleton flag, so the
            // most recent provider to log in decides its value.
            _client.LoggedIn += (s, e) => SolviToState.Instance.DataServiceTooOld = ((BaseClient)s).IsVersionMismatch;

            _client.Initialize(
              uri: uri,
              clientName: clientName,
              clientPassword: clientPassword,
              applicationCode: applicationCode,
              deviceId: DependencyService.Get<IDeviceInfo>().DeviceID,
              version: Application.Options.Version,
              terminalId: terminalId);
        }

        protected void UpdateStatus(string status)
        {
            OnStatus?.Invoke(status);
        }

        protected async Task Login(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (loggedIn) return;

            // The status text is sent before every attempt, including a retry after an earlier
            // failure.
            UpdateStatus(L10N.GetText("Text.Logging in"));

            try
            {
                bool loginResult = false;

                // Credential users and external users log in with name and password. Any other
                // mode logs in by user ID alone.
                switch (_configuration.UserMode)
                {
                    case UserMode.Credentials:
                        loginResult = await _client.LoginUser(_configuration.UserName, _configuration.UserPassword, cancellationToken);
                        break;
                    case UserMode.ExternalUser:
                        loginResult = await _client.LoginExternalUser(_configuration.UserName, _configuration.UserPassword, cancellationToken);
                        break;
                    default:
                        loginResult = await _client.Login(_configuration.UserID, cancellationToken);
                        break;
                }

                // A false result becomes a plain Exception, which the DataServiceException catch
                // below does not intercept.
                if (!loginResult)
                {
                    throw new Exception(L10N.GetText("Error.Unable to login to server"));
                }

                loggedIn = true;
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        #region IDisposable Support
        private bool disposedValue = false; 

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _client?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
