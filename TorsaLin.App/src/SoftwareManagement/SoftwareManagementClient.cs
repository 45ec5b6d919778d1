/*
 * Calls the licensing service to activate, check or deactivate a device, posting JSON through one
 * shared HttpClient. Each call wraps its arguments in a request object and posts it to a path
 * relative to the base address. On a success status it unwraps the Activation from the response's
 * result key; any other status raises a plain Exception with no response detail.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TorsaLin.SoftwareManagement {
    static class SoftwareManagementClient {

        /// <summary>
        /// One client serves the whole process and is configured once in the static constructor,
        /// before any call can use it.
        /// </summary>
        static readonly HttpClient _client = new HttpClient ();

        static SoftwareManagementClient ()
        {
			// The trailing slash lets relative paths such as Public.svc/ActivateDevice append to
			// the last segment instead of replacing it.
			_client.BaseAddress = new Uri("https://licensing.example/SoftwareManagement/");
			// A request that runs past 30 seconds is cancelled, and the await throws instead of
			// returning.
			_client.Timeout = TimeSpan.FromSeconds (30);
        }

        public static async Task<Activation> ActivateDevice(Identification id, DeviceInfo info) {
            var request = new ActivateDeviceRequest {
                Identification = id,
                DeviceInfo = info
            };
            var result = await _client.PostAsJsonAsync ("Public.svc/ActivateDevice", request);
            if (result.IsSuccessStatusCode)
            {
                var response = await result.Content.ReadAsAsync<ActivateDeviceResponse>();
                return response.Activation;
            }
            else {
                throw new Exception ("Unable to activate device");
            }
        }

        public static async Task<Activation> CheckDevice(Identification id, DeviceInfo info) {
            // Check sends the same body shape as activation.
            var request = new ActivateDeviceRequest {
				Identification = id,
				DeviceInfo = info
			};
            var result = await _client.PostAsJsonAsync ("Public.svc/CheckDevice", request);
			if (result.IsSuccessStatusCode)
			{
				var response = await result.Content.ReadAsAsync<CheckDeviceResponse>();
				return response.Activation;
			}
			else {
				throw new Exception ("Unable to check device");
			}
        }

        internal static async Task DeactivateDevice (Identification id)
        {
            var request = new DeactivateDeviceRequest {
                Identification = id
            };
			var result = await _client.PostAsJsonAsync ("Public.svc/DeactivateDevice", request);
			// On success the response body is not read.
			if (!result.IsSuccessStatusCode)
			{
				throw new Exception ("Unable to deactivate device");
			}
        }
    }
}
