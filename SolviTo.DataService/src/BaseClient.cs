/*
 * Provides the shared base for data service clients: it sends JSON and form requests over one
 * static HttpClient and obtains a bearer token through OAuth-style grants. Initialize must run
 * first, because it stores the base address, credentials and device details that every request and
 * login reads. A login posts to "token" and checks the server's version header. It then stores the
 * bearer token, which SendAsync attaches to each later request. The HandleResponse family turns
 * HTTP status codes and the body's status into results or typed exceptions, and Debug, Warning and
 * Error pass messages to caller-supplied callbacks.
 */
using SolviTo.DataService.Models;
using SolviTo.DataService.Requests;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public abstract class BaseClient : IDisposable
    {
        #region Debug Action

        public Action<string> OnDebug { get; set; }
        public Action<string> OnWarning { get; set; }
        public Action<string> OnError { get; set; }

        /// <summary>
        /// Formats only when arguments are given, so a message with literal braces and no arguments
        /// passes through unchanged instead of making string.Format throw.
        /// </summary>
        protected void Debug(string message, params object[] args)
        {
            if (args.Length > 0)
                message = string.Format(message, args);

            // The constructor installs a no-op delegate, but a caller may set the property to
            // null, so the check stays.
            if (OnDebug != null)
                OnDebug(message);
        }

        protected void Warning(string message, params object[] args)
        {
            if (args.Length > 0)
                message = string.Format(message, args);

            if (OnWarning != null)
                OnWarning(message);
        }

        protected void Error(string message, params object[] args)
        {
            if (args.Length > 0)
                message = string.Format(message, args);

            if (OnError != null)
                OnError(message);
        }

        #endregion

        /// <summary>
        /// A single client is shared by every instance. The bearer token is therefore set per
        /// request in SendAsync, not on DefaultRequestHeaders, so clients logged in as different
        /// users don't overwrite each other's header.
        /// </summary>
        private readonly static HttpClient _httpClient;
        private readonly static Version _assemblyVersion;


        static BaseClient()
        {
            _httpClient = new HttpClient();
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Long timeout for slow calls. When it expires, HttpClient surfaces a
            // TaskCanceledException rather than a distinct timeout error.
            _httpClient.Timeout = TimeSpan.FromMinutes(10);

            // Read from the file version attribute and compared in Login against the server's
            // X-DataService-Version header.
            _assemblyVersion = Version.Parse(typeof(BaseClient).GetTypeInfo().Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
        }

        /// <summary>
        /// Info1 to Info3 are appended to the token query string on login when they are not null.
        /// </summary>
        public ClientInformation ExtraInformation { get; }

        public bool DisableVersionCheck { get; set; }
        /// <summary>
        /// Updated only by a successful login whose response carries the version header, so it
        /// keeps its last value otherwise.
        /// </summary>
        public bool IsVersionMismatch { get; private set; }
        public event EventHandler LoggedIn;

        public BaseClient()
        {
            this.ExtraInformation = new ClientInformation();
            this.OnDebug = (s) => { };
            this.OnWarning = (s) => { };
            this.OnError = (s) => { };
        }

        private string _uri;
        private string _clientName;
        private string _clientPassword;

        private string _appCode;
        private string _deviceID;

        private string _version;

        private int? _terminalID;
        private AuthenticationHeaderValue _authorization;

        /// <summary>
        /// Must be called before any request or login. Requests build their address by plain string
        /// concatenation with the stored base address, and login reads the stored credentials and
        /// device fields.
        /// </summary>
        public void Initialize(string uri, string clientName, string clientPassword, string applicationCode, string deviceId, string version, int? terminalId)
        {
            _clientName = clientName;
            _clientPassword = clientPassword;

            _appCode = applicationCode;
            _deviceID = deviceId;
            _version = version;
            _terminalID = terminalId;

            if (!uri.EndsWith("/"))
            {
                uri += "/";
            }

            _uri = uri;

            this.Debug("{2}({0}, {1}, *****)", uri, clientName, this.GetType().Name);
        }

        /// <summary>
        /// The relative path is appended to the base address from Initialize. All request helpers
        /// end in SendAsync so that the token is applied in one place.
        /// </summary>
        protected Task<HttpResponseMessage> GetAsync(string requestUri, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var uri = _uri + requestUri;
            var request = new HttpRequestMessage(HttpMethod.Get, uri);
            return SendAsync(request, completionOption, cancellationToken);
        }

        protected Task<HttpResponseMessage> PostAsJsonAsync<T>(string requestUri, T value, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var uri = _uri + requestUri;
            var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            var request = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = content
            };
            return SendAsync(request, completionOption, cancellationToken);
        }

        protected Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var uri = _uri + requestUri;
            var request = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = content
            };
            return SendAsync(request, completionOption, cancellationToken);
        }

        protected Task<HttpResponseMessage> PatchAsJsonAsync<T>(string requestUri, T value, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var uri = _uri + requestUri;
            var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            // Sent as POST with an X-HTTP-Method-Override header that asks the server to treat it
            // as PATCH.
            var request = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = content
            };
            request.Headers.Add("X-HTTP-Method-Override", "PATCH");
            return SendAsync(request, completionOption, cancellationToken);
        }

        protected Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            // Before any login the token is null, so the request goes out without an Authorization
            // header.
            if (_authorization != null)
            {
                request.Headers.Authorization = _authorization;
            }
            return _httpClient.SendAsync(request, completionOption, cancellationToken);
        }

        public async Task<Response<User>> Me(CancellationToken cancellationToken = default)
        {
            var response = await this.GetAsync($"system/me", cancellationToken);
            return await HandleResponse<Models.User>(response, cancellationToken);
        }

        public async Task<Response> SetPushNotificationToken(SetPushNotificationRequest request, CancellationToken cancellationToken = default)
        {
            var response = await this.PostAsJsonAsync("system/setpushnotificationtoken", request, cancellationToken);
            return await HandleResponse(response, cancellationToken);
        }

        public async Task<Response> ClearPushNotificationToken(ClearPushNotificationRequest request, CancellationToken cancellationToken = default)
        {
            var response = await this.PostAsJsonAsync("system/clearpushnotificationtoken", request, cancellationToken);
            return await HandleResponse(response, cancellationToken);
        }

        public async Task<Response<DateTime>> GetCurrentDate(CancellationToken cancellationToken = default)
        {
            var response = await this.GetAsync($"system/date", cancellationToken);
            return await HandleResponse<DateTime>(response, cancellationToken);
        }

		/// <summary>
		/// Login as a managment API client
		/// </summary>
		public Task<bool> Login(int? userid=default, CancellationToken cancellationToken = default)
        {
            this.Debug("Client login");

            var values = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", _clientName },
                { "client_secret", _clientPassword }
            };

            var query = new Dictionary<string, string>();
            if (userid.HasValue)
            {
                query.Add("userid", userid.ToString());
            }

            return this.Login(values, query, cancellationToken);
        }

        /// <summary>
        /// Uses the password grant with the user's name and password together with the client
        /// credentials.
        /// </summary>
        public Task<bool> LoginUser(string user, string password, CancellationToken cancellationToken = default)
        {
            this.Debug("User login, user={0}", user);

            var values = new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "client_id", _clientName },
                { "client_secret", _clientPassword },
                { "username", user },
                { "password", password }
            };

            return this.Login(values, null, cancellationToken);
        }

        /// <summary>
        /// Uses a grant named "externaluser" that identifies the user by email.
        /// </summary>
        public Task<bool> LoginExternalUser(string email, string password, CancellationToken cancellationToken = default)
        {
            this.Debug("External user login, email={0}", email);

            var values = new Dictionary<string, string>
            {
                { "grant_type", "externaluser" },
                { "client_id", _clientName },
                { "client_secret", _clientPassword },
                { "email", email },
                { "password", password }
            };

            return this.Login(values, null, cancellationToken);
        }

        /// <summary>
        /// Returns true when a token was obtained and false when the server rejects the grant with
        /// an OAuth error body. It throws DataServiceException for network failures, version
        /// conflicts, a missing service and any other status.
        /// </summary>
        private async Task<bool> Login(Dictionary<string, string> values, Dictionary<string, string> query, CancellationToken cancellationToken)
        {
            // The grant values travel in the form body, while device and client details go into
            // the query string built below.
            var content = new FormUrlEncodedContent(values);

            if (query == null)
            {
                query = new Dictionary<string, string>();
            }
            // Only non-null fields are added. For example, a device "A1" with terminal 5 and
            // nothing else gives "token?DeviceID=A1&TerminalID=5", and with no fields set the path
            // is just "token?".
            if (_deviceID != null)
            {
                query.Add("DeviceID", _deviceID);
            }
            if (_terminalID != null)
            {
                query.Add("TerminalID", _terminalID.ToString());
            }
            if (_appCode != null)
            {
                query.Add("AppCode", _appCode);
            }
            if (_version != null)
            {
                query.Add("Version", _version);
            }

            if (ExtraInformation.Info1 != null)
            {
                query.Add("Info1", ExtraInformation.Info1);
            }
            if (ExtraInformation.Info2 != null)
            {
                query.Add("Info2", ExtraInformation.Info2);
            }
            if (ExtraInformation.Info3 != null)
            {
                query.Add("Info3", ExtraInformation.Info3);
            }

            // FormUrlEncodedContent is reused here only to URL-encode the query pairs into one
            // string.
            var uripath = "token?" + await new FormUrlEncodedContent(query).ReadAsStringAsync();


            HttpResponseMessage response;

            try
            {
                response = await PostAsync(uripath, content, cancellationToken);
            }
            catch (TaskCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new DataServiceException(DataServiceExceptionCode.NetworkCommunication, e);
            }

            if (response.IsSuccessStatusCode)
            {
                if (response.Headers.Contains("X-DataService-Version"))
                {
                    var dsVersion = Version.Parse(response.Headers.GetValues("X-DataService-Version").First());

                    IsVersionMismatch = _assemblyVersion > dsVersion;

                    // With DisableVersionCheck set, the mismatch is only recorded in
                    // IsVersionMismatch and the login continues.
                    if (IsVersionMismatch && !DisableVersionCheck)
                    {
                        throw new DataServiceException(DataServiceExceptionCode.VersionConflict, $"Client: {_assemblyVersion}; Server: {dsVersion}");
                    }
                }

                var token = await response.Content.ReadAsAsync<TokenResponse>();
                // Stored for SendAsync and replaces any earlier token, so a new login switches
                // identity for all later requests of this instance.
                _authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);

                // Raised only after the token is stored, so handlers can already make
                // authenticated calls.
                this.LoggedIn?.Invoke(this, EventArgs.Empty);

                return true;
            }

            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                var error = await response.Content.ReadAsAsync<OAuthError>();
                // An error field in the body marks a rejected grant, which is reported as false
                // rather than thrown. A 400 without it counts as a general failure.
                if (error.Error != null)
                {
                    return false;
                }

                throw new DataServiceException(DataServiceExceptionCode.General);
            }

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new DataServiceException(DataServiceExceptionCode.ServiceNotFound, "Unable to login. Service not found at " + _uri);
            }

            throw new DataServiceException(DataServiceExceptionCode.General);
        }

        /// <summary>
        /// Unwraps the body and returns only its Content. A non-success status in the body is
        /// thrown as an exception instead of being returned.
        /// </summary>
        protected async Task<T> HandleResponseWithException<T>(HttpResponseMessage response, CancellationToken cancellationToken = default)
        {
            return (await this.HandleResponse<Response<T>>(response, true, cancellationToken)).Content;
        }

        protected Task<Response> HandleResponseWithException(HttpResponseMessage response, CancellationToken cancellationToken = default)
        {
            return this.HandleResponse<Response>(response, true, cancellationToken);
        }

        /// <summary>
        /// The non-throwing variants return the parsed body even when its own status is not
        /// Success, leaving the caller to inspect StatusCode. HTTP-level failures still throw.
        /// </summary>
        protected Task<Response<T>> HandleResponse<T>(HttpResponseMessage response, CancellationToken cancellationToken = default)
        {
            return this.HandleResponse<Response<T>>(response, false, cancellationToken);
        }

        protected Task<Response> HandleResponse(HttpResponseMessage response, CancellationToken cancellationToken = default)
        {
            return this.HandleResponse<Response>(response, false, cancellationToken);
        }

        /// <summary>
        /// This is the common path for all four wrappers. The HTTP status is checked first, and the
        /// body's ResponseStatusCode is checked only when the HTTP status indicates success.
        /// </summary>
        private async Task<T> HandleResponse<T>(HttpResponseMessage response, bool throwException, CancellationToken cancellationToken = default) where T : Response
        {
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadAsAsync<T>(cancellationToken);

                if (result.StatusCode != ResponseStatusCode.Success && throwException)
                {
                    // Maps the body status to an exception type. Business and POS errors carry
                    // their specific error value and message, and any other non-success status
                    // becomes a general DataServiceException.
                    switch (result.StatusCode)
                    {
                        case ResponseStatusCode.BusinessError:
                            throw new SolviTo.Business.BusinessException(result.BusinessError, result.Message, true);
                        case ResponseStatusCode.PosError:
                            throw new SolviTo.Pos.PosException(result.PosError, result.Message, true);
                        default:
                            throw new DataServiceException(DataServiceExceptionCode.General, result.Message);
                    }
                }

                return result;
            }

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new DataServiceException(DataServiceExceptionCode.Unauthorized);
            }

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new DataServiceException(DataServiceExceptionCode.NotFound);
            }

            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                // A 500 is expected to carry an Error body, and its ExceptionMessage becomes the
                // exception message.
                var error = await response.Content.ReadAsAsync<Error>(cancellationToken);
                throw new DataServiceException(DataServiceExceptionCode.General, error.ExceptionMessage);
            }

            // Any other status is written to the debug callback, first as the response line and
            // headers and then as the raw body, before a general exception is thrown.
            this.Debug(response.ToString());
            this.Debug(await response.Content.ReadAsStringAsync());

            throw new DataServiceException(DataServiceExceptionCode.General);
        }

        /// <summary>
        /// Returns the body stream for successful responses, and the caller is responsible for it.
        /// Failure statuses map to the same exceptions as HandleResponse.
        /// </summary>
        protected async Task<System.IO.Stream> HandleStreamResponse(HttpResponseMessage response, CancellationToken cancellationToken = default)
        {
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStreamAsync();
            }

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new DataServiceException(DataServiceExceptionCode.Unauthorized);
            }

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new DataServiceException(DataServiceExceptionCode.NotFound);
            }

            if (response.StatusCode == HttpStatusCode.InternalServerError)
            {
                var error = await response.Content.ReadAsAsync<Error>(cancellationToken);
                throw new DataServiceException(DataServiceExceptionCode.General, error.ExceptionMessage);
            }

            this.Debug(response.ToString());
            this.Debug(await response.Content.ReadAsStringAsync());

            throw new DataServiceException(DataServiceExceptionCode.General);
        }

        #region IDisposable Support

        /// <summary>
        /// Does nothing, so disposing an instance never affects the static HttpClient shared by the
        /// other instances.
        /// </summary>
        public void Dispose()
        {
            // we want to keep the httpclient in memory
        }

        #endregion
    }
}
