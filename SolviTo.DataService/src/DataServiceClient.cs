/*
 * Handles alerts through GET requests: one method lists pending alerts limited to the user, and
 * the other confirms one alert by its id.
 */
using SolviTo.DataService.Filter;
using SolviTo.DataService.Models;
using SolviTo.DataService.Requests;
using SolviTo.DataService.Ssrs;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public partial class DataServiceClient : BaseClient
    {
        /// <summary>
        /// Task manager client API
        /// Get list of pending alerts order by created ASC
        /// </summary>
        /// <returns></returns>
        public async Task<Response<IEnumerable<Alert>>> GetAlerts(CancellationToken cancellationToken = default)
        {
            // bool.ToString gives "True", so the query is always "limitToUser=True" and the caller
            // supplies no filter.
            var parameters = new Dictionary<string, string>
            {
                ["limitToUser"] = true.ToString()
            };
            var requestUri = "alerts?" + await new FormUrlEncodedContent(parameters).ReadAsStringAsync();
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<Alert>>(response, cancellationToken);
        }

        /// <summary>
        /// Task manager client API
        /// Confirm alert
        /// </summary>
        /// <param name="id">Alert to confirm</param>
        /// <returns></returns>
        public async Task<Response> ConfirmAlert(int id, CancellationToken cancellationToken = default)
        {
            // The id goes in the path, not the query; 42 gives "alerts/confirm/42".
            var requestUri = $"alerts/confirm/{id}";
            // Confirmation is sent as a GET with no body, so the id in the path is the only input.
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<Alert>>(response, cancellationToken);
        }
    }
}
