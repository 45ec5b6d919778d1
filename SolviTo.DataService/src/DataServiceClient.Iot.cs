/*
 * Queries IoT log records, turning each set field of an optional filter into a query parameter and
 * reading the reply as a list of IotLog items.
 */
using SolviTo.DataService.Filter;
using SolviTo.DataService.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolviTo.DataService
{
    public partial class DataServiceClient : BaseClient
    {
        
        /// <summary>
        /// Retrieve iotlog records depending on filter.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<IotLog>>> GetIotLog(GetIotLogFilter filter = null, CancellationToken cancellationToken = default)
        {
            var parameters = new Dictionary<string, string>();
            // With a null filter every check fails, so the request goes to "iotlog?" with an empty
            // query and no filtering.
            if (filter?.From != null)
                parameters.Add("from", filter.From.Value.ToString("s"));
            if (filter?.To != null)
                parameters.Add("to", filter.To.Value.ToString("s"));
            if (filter?.TerminalID != null)
                parameters.Add("terminalId", filter.TerminalID.ToString());
            if (filter?.StockID != null)
                parameters.Add("stockId", filter.StockID.ToString());
            if (filter?.DeviceID != null)
                parameters.Add("deviceId", filter.DeviceID);
            if (filter?.Type != null)
                parameters.Add("type", filter.Type.ToString());
            if (filter?.Channel != null)
                parameters.Add("channel", filter.Channel.ToString());
            // FormUrlEncodedContent form-encodes keys and values and joins the pairs with "&", so
            // a space in deviceId is sent as "+".
            var query = await new FormUrlEncodedContent(parameters).ReadAsStringAsync();
            var requestUri = "iotlog?" + query;
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<IotLog>>(response, cancellationToken);

        }

    }
}
