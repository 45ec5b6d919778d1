/*
 * Exposes stock balance, alert, file, IoT log, stock transaction and server date calls of a
 * DataServiceClient as async methods. Each public method first awaits the inherited Login, which
 * reaches the server only until one login on this instance has succeeded, and then forwards its
 * arguments and cancellation token to the matching client call. A DataServiceException from the
 * login or the call is replaced by a plain Exception whose message is localized text looked up by
 * the exception code, while any other exception passes through unchanged. The methods differ in
 * how they treat the response: most return its Content directly, but FileGetList and FileSend
 * check the status code first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorsaLin.DataService.Objects;
using SolviTo.DataService;
using SolviTo.DataService.Filter;
using SolviTo.DataService.Models;
using StockBalance = TorsaLin.DataService.Objects.StockBalance;

namespace TorsaLin.DataService
{
    public class DataProvider : SolviToProvider<DataServiceClient>
    {
        /// <summary>
        /// The settings object is cast with as, so if it is not a SolviToConfiguration the base
        /// constructor receives null and throws when it reads the configuration's Uri.
        /// </summary>
        public DataProvider() : base(Helpers.Settings.AppConfiguration as SolviToConfiguration)
        {
        }

        /// <summary>
        /// All three filters default to null and are passed unchanged to the client, together with
        /// the token.
        /// </summary>
        public async Task<IList<StockBalance>> GetStockBalance(
            int? stockid = null,
            string stocklocation = null,
            string productId = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);

                var response = await _client.GetStockBalance(stockid, stocklocation, productId, cancellationToken);

                // Copies each server record field by field into the app's own StockBalance type,
                // which the alias at the top picks over the SolviTo model of the same name; ToList
                // runs the projection before the method returns.
                return response.Content.Select(x => new StockBalance
                {
                    Batch = x.Batch,
                    DurabilityDate = x.DurabilityDate,
                    ProductID = x.ProductID,
                    StockID = x.StockID,
                    StockLocation = x.StockLocation,
                    Serial = x.Serial,
                    PalletNo = x.PalletNo,
                    Quantity = x.Quantity,
                    Pieces = x.Pieces
                }).ToList();
            }

            catch (DataServiceException ex)
            {
                // The lookup key ends with the exception code as text, so a code rendered as X
                // looks up Error.DataServiceExceptionCode.X; every method below repeats this
                // translation.
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task ConfirmAlert(int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                await _client.ConfirmAlert(id, cancellationToken);
            }
            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task<IEnumerable<Alert>> GetAlerts(CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                return (await _client.GetAlerts(cancellationToken)).Content;
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task<IEnumerable<string>> FileGetList(StorageType storageType, string path, string mask, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                var response = await _client.FileGetList(storageType, path, mask, cancellationToken);

                // Only a Success response yields file names; any other status falls through to the
                // empty list below instead of throwing.
                if (response.StatusCode == ResponseStatusCode.Success)
                {
                    return response.Content.Select(x => x.Name).ToList();
                }

            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }

            // Reached for every non-Success status, so an empty result can mean either no matching
            // files or an unsuccessful request.
            return new List<string>();
        }

        /// <summary>
        /// Writes the file at path into the caller's stream, which stays owned by the caller; the
        /// response is not inspected here.
        /// </summary>
        public async Task FileGet(StorageType storageType, string path, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                await _client.FileGet(storageType, path, stream, cancellationToken);

            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task FileSend(StorageType storageType, Stream stream, string destination, bool overwrite, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                // The client takes the destination before the stream, the reverse of this method's
                // parameter order.
                var response = await _client.FileSend(storageType, destination, stream, overwrite, cancellationToken);

                if (response.StatusCode != ResponseStatusCode.Success)
                {
                    // This is not a DataServiceException, so the catch below lets it through; its
                    // message is the server's message or, when that is null, the name of the
                    // status code.
                    throw new Exception(response.Message ?? response.StatusCode.ToString());
                }

            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task<IEnumerable<IotLog>> GetIotLog(GetIotLogFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                return (await _client.GetIotLog(filter, cancellationToken)).Content;
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        public async Task<IEnumerable<StockTransaction>> GetStockTransactions(GetStockTransactionsFilter filter, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                return (await _client.GetStockTransactions(filter, cancellationToken)).Content;
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }

        /// <summary>
        /// Returns the date carried in the response Content without checking its status code.
        /// </summary>
        public async Task<DateTime> GetCurrentDate(CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await Login(cancellationToken);
                return (await _client.GetCurrentDate(cancellationToken)).Content;
            }

            catch (DataServiceException ex)
            {
                throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + ex.ExceptionCode));
            }
        }
    }
}
