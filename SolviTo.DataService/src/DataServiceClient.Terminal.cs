/*
 * Reads and updates a terminal configuration. GetTerminalConfig only forwards to
 * TerminalConfigGet, and TerminalConfigUpdate sends a PATCH and returns an untyped Response.
 */
using SolviTo.DataService.Models;
using SolviTo.DataService.Requests;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public partial class DataServiceClient : BaseClient
    {
        /// <summary>
        /// Marked obsolete; it forwards both arguments unchanged to TerminalConfigGet, so the two
        /// behave the same.
        /// </summary>
        [Obsolete("Use TerminalConfigGet")]
        public async Task<Response<TerminalConfig>> GetTerminalConfig(int? applicationId = null, CancellationToken cancellationToken = default)
        {
            return await TerminalConfigGet(applicationId, cancellationToken);
        }
        /// <summary>
        /// Using application task manager, retrieve latest configuration
        /// </summary>
        /// <param name="applicationId"></param>
        /// <returns></returns>
        public async Task<Response<TerminalConfig>> TerminalConfigGet(int? applicationId = null, CancellationToken cancellationToken = default)
        {
            var requestUri = "terminal/config";
            // The applicationId parameter is added only when a value is given: 5 gives
            // "terminal/config?applicationId=5", and without it the plain path is requested.
            if (applicationId != null)
            {
                requestUri += string.Format("?applicationId={0}", applicationId);
            }
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<TerminalConfig>(response, cancellationToken);
        }

        public async Task<Response> TerminalConfigUpdate(TerminalConfigUpdateRequest request, CancellationToken cancellationToken = default)
        {
            var requestUri = "terminal/config";
            // Sends the request object to the same terminal/config path with PatchAsJsonAsync;
            // only the outcome is returned, with no configuration body.
            var response = await PatchAsJsonAsync(requestUri, request, cancellationToken);
            return await HandleResponse(response, cancellationToken);
        }
    }
}
