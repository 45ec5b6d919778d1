/*
 * Wraps a JSON HTTP data service for hotel rooms, taxi and hotel vouchers and voucher flights.
 * Initialize stores the base URI and credentials, and Login trades them for a bearer token. Each
 * API method builds a GET or POST through the request helpers and hands it to SendRequestAsync.
 * That method attaches the token, turns status codes into DataServiceException codes, and on a 401
 * logs in again and resends once. Every instance shares one static HttpClient, and log output goes
 * to settable delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GARRETRA.DataService.Api.HotelRoom;
using GARRETRA.DataService.Api.Token;
using GARRETRA.DataService.Api.Voucher;
using GARRETRA.DataService.Api.VoucherFlight;
using Newtonsoft.Json;

namespace GARRETRA.DataService.Client
{
	public sealed class DataServiceClient : IDisposable
	{
		/// <summary>
		/// Shared by every instance. The bearer token is set on each request rather than on the
		/// default headers, so instances holding different tokens do not overwrite each other.
		/// </summary>
		private static readonly HttpClient _httpClient;

		static DataServiceClient()
		{
			_httpClient = new HttpClient();
			_httpClient.DefaultRequestHeaders.Accept.Clear();
			_httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			_httpClient.Timeout = TimeSpan.FromMinutes(10d);
		}

		/// <summary>
		/// The delegates start as no-ops so callers need not set them before using the client.
		/// </summary>
		public DataServiceClient()
		{
			OnDebug = s => { };
			OnWarning = s => { };
			OnError = s => { };
		}

		AuthenticationHeaderValue _authorization;
		string _clientId, _secret;
		int _userId;
		int _terminalId;
		string _uri;

		/// <summary>
		/// Must run before Login or any request, because every request URI is built by
		/// concatenating _uri with a relative path.
		/// </summary>
		public void Initialize( string uri, string clientId, string secret, int userId, int terminalId )
		{
			_clientId = clientId;
			_secret = secret;
			_userId = userId;
			_terminalId = terminalId;
			// The slash is added so relative paths join cleanly: a base ending in ".../svc"
			// becomes ".../svc/", and "api/token/auth" then yields ".../svc/api/token/auth".
			if (!uri.EndsWith("/"))
				uri = uri + "/";
			_uri = uri;

			// The type name is argument {2}, and the secret is written as asterisks rather than
			// logged.
			Debug("{2}({0}, {1}, *****)", uri, clientId, GetType().Name);
		}

		/// <summary>
		/// Posts a form-encoded client-credentials grant that also carries the user and terminal
		/// ids. Error statuses surface as DataServiceException from SendRequestAsync. False is
		/// returned only when a successful response has no token, and in that case any earlier
		/// header is left in place.
		/// </summary>
		public async Task<bool> Login( CancellationToken cancellationToken = default(CancellationToken) )
		{
			Debug("Client login");
			var dict = new Dictionary<string, string>
			{
				{ "grant_type", "client_credentials" },
				{ "client_id", _clientId },
				{ "client_secret", _secret },
				{ "userid", _userId.ToString() },
				{ "terminalid", _terminalId.ToString() }
			};
			var content = new FormUrlEncodedContent(dict);

			string uri = _uri + "api/token/auth";
			HttpRequestMessage request = new HttpRequestMessage( HttpMethod.Post, uri )
			{
				Content = content
			};
			// retry is false so a 401 from the token endpoint throws Unauthorized instead of
			// calling Login again from inside SendRequestAsync.
			AuthResponse response = await SendRequestAsync<AuthResponse>( request, cancellationToken, retry: false );
			if (response?.Token != null)
				_authorization = new AuthenticationHeaderValue( "Bearer", response.Token );

			return response?.Token != null;
		}


		public Task<TaxiAndHotelVoucherFlight> CreateTaxiAndHotelVoucherFlight(TaxiAndHotelVoucherFlightForm form, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage request = CreatePostRequest("api/voucherflight/taxiandhotelvoucher", form);
			return SendRequestAsync<TaxiAndHotelVoucherFlight>(request, cancellationToken);
		}

		public Task<IEnumerable<TaxiAndHotelVoucherFlight>> GetTaxiAndHotelVoucherFlightForDepartment(int departmentId, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage request = CreateGetRequest($"api/voucherflight/taxiandhotelvoucher/{departmentId}");
			return SendRequestAsync<IEnumerable<TaxiAndHotelVoucherFlight>>(request, cancellationToken);
		}

		public Task<IEnumerable<AvailableRoom>> GetAvailableRoomForDepartment(int departmentId, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage request = CreateGetRequest($"api/hotelroom/available/{departmentId}");
			return SendRequestAsync<IEnumerable<AvailableRoom>>(request, cancellationToken);
		}

		public Task<ReservedRoom> ReserveRoom(ReserveRoomRequest request, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage httpRequest = CreatePostRequest("api/hotelroom/reserve", request);
			return SendRequestAsync<ReservedRoom>(httpRequest, cancellationToken);
		}

		public Task<bool> ConfirmRoomReservation(ConfirmReservationRequest request, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage httpRequest = CreatePostRequest("api/hotelroom/confirm", request);
			return SendRequestAsync<bool>(httpRequest, cancellationToken);
		}

		public Task<bool> ReleaseRoomReservation(ReleaseReservationRequest request, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage httpRequest = CreatePostRequest("api/hotelroom/release", request);
			return SendRequestAsync<bool>(httpRequest, cancellationToken);
		}

		/// <summary>
		/// FormUrlEncodedContent is used only to URL-encode the five fields into a query string
		/// such as "carrier=..&amp;flight_number=..", which is then appended to a GET URI.
		/// </summary>
		public async Task<TaxiAndHotelVoucher> GetTaxiAndHotelVoucher(VoucherParticipantIdentity identity, CancellationToken cancellationToken = default(CancellationToken))
		{
			var dict = new Dictionary<string, string>
			{
				{ "date_of_flight", identity.DateOfFlight.ToString() },
				{ "carrier", identity.Carrier },
				{ "flight_number", identity.FlightNumber },
				{ "checkin_sequence_number", identity.CheckinSequenceNumber },
				{ "from_airport", identity.FromAirport }
			};
			var content = new FormUrlEncodedContent(dict);
			string queryParameters = await content.ReadAsStringAsync();

			HttpRequestMessage request = CreateGetRequest("api/voucher/taxiandhotelvoucher?" + queryParameters);
			return await SendRequestAsync<TaxiAndHotelVoucher>(request, cancellationToken);
		}

		public async Task<TaxiAndHotelVoucher> GetTaxiAndHotelVoucher(string voucherId, CancellationToken cancellationToken = default(CancellationToken))
		{
			// EscapeDataString keeps an id that contains "/" or spaces inside a single path
			// segment.
			HttpRequestMessage request = CreateGetRequest("api/voucher/taxiandhotelvoucher/" + Uri.EscapeDataString(voucherId));
			return await SendRequestAsync<TaxiAndHotelVoucher>(request, cancellationToken);
		}

		public async Task<ScanTaxiAndHotelVoucherResult> ScanTaxiAndHotelVoucher(string voucherId, ScanTaxiAndHotelVoucherForm form, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage request = CreatePostRequest("api/voucher/taxiandhotelvoucher/" + Uri.EscapeDataString(voucherId) + "/scan", form);
			return await SendRequestAsync<ScanTaxiAndHotelVoucherResult>(request, cancellationToken);
		}

		public Task<TaxiAndHotelVoucher> CreateTaxiAndHotelVoucher(TaxiAndHotelVoucherForm form, CancellationToken cancellationToken = default(CancellationToken))
		{
			HttpRequestMessage request = CreatePostRequest("api/voucher/taxiandhotelvoucher", form);
			return SendRequestAsync<TaxiAndHotelVoucher>(request, cancellationToken);
		}

		private HttpRequestMessage CreateGetRequest(string requestUri)
		{
			string uri = _uri + requestUri;
			return new HttpRequestMessage( HttpMethod.Get, uri );
		}


		/// <summary>
		/// The body is serialized with default Newtonsoft settings and sent as UTF-8
		/// "application/json".
		/// </summary>
		private HttpRequestMessage CreatePostRequest<T>(string requestUri, T value)
		{
			string uri = _uri + requestUri;
			var content = new StringContent( JsonConvert.SerializeObject( value ),
				Encoding.UTF8,
				"application/json" );
			return new HttpRequestMessage( HttpMethod.Post, uri ) { Content = content };
		}

		

		/// <summary>
		/// Every call goes through here. retry defaults to true, which allows one re-login and
		/// resend after a 401.
		/// </summary>
		private async Task<TResponse> SendRequestAsync<TResponse>(HttpRequestMessage request, CancellationToken cancellationToken, bool retry = true)
		{
			if ( _authorization != null )
				request.Headers.Authorization = _authorization;

			// The body is kept so that a retry after 401 sends it again in new content.
			byte[] body = retry && request.Content != null ? await request.Content.ReadAsByteArrayAsync() : null;
			// The content type is captured because the ByteArrayContent built for the resend
			// carries no content type of its own.
			MediaTypeHeaderValue contentType = request.Content?.Headers.ContentType;

			try
			{
				Debug( request.Method + ": " + request.RequestUri );

				// ResponseContentRead buffers the whole body before returning, so the later reads
				// do not touch the network.
				HttpResponseMessage response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken );

				// A response without this header, whatever its status, is reported as
				// ServiceNotFound before any success check.
				if ( !response.Headers.Contains("X-GarretraDataService-Version") )
				{
					throw new DataServiceException(DataServiceExceptionCode.ServiceNotFound);
				}

				if ( response.IsSuccessStatusCode )
					return await response.Content.ReadAsAsync<TResponse>();

				// The result of Login is ignored, so the resend happens even when no new token was
				// obtained; a second 401 then throws Unauthorized. An exception thrown by Login
				// propagates from here.
				if (response.StatusCode == HttpStatusCode.Unauthorized)
				{
					if (retry)
					{
						await Login(cancellationToken);

						// Recreate the request with the unauthorized sent headers removed
						request = new HttpRequestMessage
						{
							Method = request.Method,
							RequestUri = request.RequestUri,
							Content = body == null ? null : new ByteArrayContent(body)
						};
						// Restores the JSON or form content type that ByteArrayContent would
						// otherwise lack.
						if (request.Content != null)
							request.Content.Headers.ContentType = contentType;

						// Single retry: the flag is false here, so a second 401 falls through to
						// the Unauthorized exception instead of recursing again.
						return await SendRequestAsync<TResponse>(request, cancellationToken, retry: false);
					}
					throw new DataServiceException(DataServiceExceptionCode.Unauthorized);
				}

				if (response.StatusCode == HttpStatusCode.NotFound)
				{
					throw new DataServiceException(DataServiceExceptionCode.NotFound);
				}

				if (response.StatusCode == HttpStatusCode.BadRequest ||
					response.StatusCode == HttpStatusCode.InternalServerError )
				{
					// Only problem+json bodies are parsed, and any other 400 or 500 becomes a
					// General error with no detail.
					if ( String.Equals("application/problem+json", response.Content.Headers.ContentType.MediaType, StringComparison.OrdinalIgnoreCase ) )
					{
						ProblemDetails problem = await response.Content.ReadAsAsync<ProblemDetails>();
						// For example, Title "Invalid" with Errors {"Name": ["required"]} gives
						// Detail "Invalid (Name: [required])".
						if ( problem.Errors != null )
						{
							// Add all of the invalid fields to the details string
							problem.Detail = problem.Title + " (" + String.Join(", ", problem.Errors.Select(
								x => x.Key + ": [" + String.Join(", ", x.Value) + "]")) + ")";
						}

						OnError($"{request.Method}: {request.RequestUri} => Status={problem.Status}, Title={problem.Title}, Detail={problem.Detail}, TraceId={problem.TraceId}");

						// The code is Parameters when field errors were present and General
						// otherwise, with the detail text carried in the exception.
						throw new DataServiceException( 
							problem.Errors == null ? DataServiceExceptionCode.General : DataServiceExceptionCode.Parameters, problem.Detail );
					}

					throw new DataServiceException( DataServiceExceptionCode.General );
				}

				// Any other status, such as 403 or 503, is logged in full at debug level and then
				// reported as General.
				Debug(response.ToString());
				Debug(await response.Content.ReadAsStringAsync());
				throw new DataServiceException(DataServiceExceptionCode.General);
			}
			catch (TaskCanceledException)
			{
				// Cancellation passes through unwrapped. This includes the HttpClient timeout,
				// which also surfaces as TaskCanceledException.
				throw;
			}
			catch (HttpRequestException ex)
			{
				// Transport failures, such as DNS or connection errors, become
				// NetworkCommunication with the original exception kept as the inner exception.
				throw new DataServiceException(DataServiceExceptionCode.NetworkCommunication, ex);
			}
			catch ( Exception ex ) when( !(ex is DataServiceException) )
			{
				// The filter lets the DataServiceException values thrown above pass through
				// unchanged. Anything else, such as a JSON parse failure, is wrapped as General.
				throw new DataServiceException( DataServiceExceptionCode.General, ex );
			}
		}

		// Logging - set, rather than raising events
		public Action<string> OnDebug { get; set; }
		public Action<string> OnWarning { get; set; }
		public Action<string> OnError { get; set; }
		

		/// <summary>
		/// String.Format runs only when arguments are given, so raw text containing braces, such as
		/// a response body, is logged without being parsed as a format string.
		/// </summary>
		private void Debug(string message, params object[] args)
		{
			if (args.Length > 0)
			{
				message = String.Format(message, args);
			}
			if (OnDebug != null)
				OnDebug(message);
		}

		/// <summary>
		/// Same formatting rule as Debug, routed to OnWarning.
		/// </summary>
		private void Warning(string message, params object[] args)
		{
			if (args.Length > 0)
			{
				message = String.Format(message, args);
			}
			if (OnWarning != null)
				OnWarning(message);
		}

		/// <summary>
		/// Same formatting rule as Debug, routed to OnError.
		/// </summary>
		private void Error(string message, params object[] args)
		{
			if (args.Length > 0)
			{
				message = String.Format(message, args);
			}
			if (OnError != null)
				OnError(message);
		}



		/// <summary>
		/// The static HttpClient is not disposed here because other instances still use it.
		/// </summary>
		public void Dispose()
		{
			// Do nothing
		}
	}

	internal static class HttpClientExtensions
	{
		/// <summary>
		/// Deserializes straight from the content stream with default serializer settings, so no
		/// intermediate string is built.
		/// </summary>
		public static async Task<T> ReadAsAsync<T>(this HttpContent content, CancellationToken cancellationToken = default(CancellationToken) )
		{
			var serializer = new JsonSerializer();

			using (var sr = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
			using (var reader = new JsonTextReader(sr))
			{
				// A body consisting of JSON null yields default(T), for example null for reference
				// types or false for bool.
				return serializer.Deserialize<T>(reader);
			}
		}
	}
}
