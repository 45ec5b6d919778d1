/*
 * Reads stock balances and stock transactions. Both methods collect only the supplied criteria
 * into a dictionary and form-encode it into the query string. They pass the GET reply to
 * HandleResponse for a typed list.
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
        /// Get stock balance for producs depending on filter
        /// </summary>
        /// <param name="stockid">Specific stock or null for all stocks</param>
        /// <param name="stocklocation">Specific stock location or null for all locations</param>
        /// <param name="productid">Specific product or null for all products</param>
        /// <param name="cancellationToken">CancellationToken</param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<StockBalance>>> GetStockBalance(
                int? stockid = null,
                string stocklocation = null,
                string productid = null,
                CancellationToken cancellationToken = default)
        {
            var parameters = new Dictionary<string, string>();
            // Only null is skipped for stockid, so 0 is still sent as stockid=0, while empty
            // strings for location and product are left out.
            if (stockid != null)
                parameters.Add("stockid", stockid.Value.ToString());
            if (!string.IsNullOrEmpty(stocklocation))
                parameters.Add("stocklocation", stocklocation);
            if (!string.IsNullOrEmpty(productid))
                parameters.Add("productid", productid);

            // For example, stockid 3 and productid "A 1" give
            // "stock/balance?stockid=3&productid=A+1"; with no criteria the URI ends in a bare
            // "?".
            var requestUri = "stock/balance?" + await new FormUrlEncodedContent(parameters).ReadAsStringAsync();
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<StockBalance>>(response, cancellationToken);
        }

        /// <summary>
        /// Get stock transactions depebding on filter.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<StockTransaction>>> GetStockTransactions(GetStockTransactionsFilter filter = null, CancellationToken cancellationToken = default)
        {
            var parameters = new Dictionary<string, string>();
            // A null filter leaves the dictionary empty and requests "stock/transactions?" with no
            // criteria.
            if (filter?.StockID != null)
                parameters.Add("stockid", filter.StockID.ToString());
            // The key here is "location", whereas GetStockBalance sends a location as
            // "stocklocation".
            if (filter?.Location != null)
                parameters.Add("location", filter.Location.ToString());
            if (filter?.ProductID != null)
                parameters.Add("productid", filter.ProductID.ToString());
            if (filter?.Serial != null)
                parameters.Add("serial", filter.Serial.ToString());
            var query = await new FormUrlEncodedContent(parameters).ReadAsStringAsync();
            var requestUri = "stock/transactions?" + query;
            var response = await GetAsync(requestUri, cancellationToken);
            return await HandleResponse<IEnumerable<StockTransaction>>(response, cancellationToken);

        }
    }
}
