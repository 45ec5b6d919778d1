/*
 * Builds the same inventory and sale CSV rows as the file-based client and sends them to an FTP
 * server through the IFtpWebRequest service, using the address and credentials given at
 * construction. Orders go to the "Export" folder under a name made of a prefix, the order ID and
 * the current time. The product file is read from "Import".
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using TorsaLin.Data;
using TorsaLin.Data.Objects;
using Xamarin.Forms;

namespace TorsaLin.Sync
{
    class FtpSyncClient : BaseSyncClient
    {
        /// <summary>
        /// Server address and credentials are fixed for the client's life and passed to every
        /// upload and download.
        /// </summary>
        readonly string _url;
        readonly string _user;
        readonly string _password;

        public FtpSyncClient(string url, string user, string password)
        {
            this._url = url;
            this._user = user;
            this._password = password;
        }

        public override async Task<int> CreateInventoryOrderAsync(Order order,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            StringBuilder sb = new StringBuilder();
            IList<OrderLine> lines = Data.BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.LineNo, OrderByDirection.Ascending);
            for (int i = 0; i < lines.Count; i++)
            {
                OrderLine line = lines[i];
                foreach (var tr in Data.BusinessLayer.GetTransactions(order.ID, line.ID))
                {
                    // The row text matches the file client's: the zero-based list position i, not
                    // LineNo, is the row index, and lines without transactions add nothing.
                    sb.Append($"\"INV\";\"F\";\"{tr.TransactionDate:yyyy-MM-dd HH:mm}\";\"{order.ID}\";\"{EscapeCsv(order.Reference)}\";;;{i};\"{line.ProductID}\";\"{EscapeCsv(line.Product?.Name)}\";{line.Quantity};{tr.Quantity}\n");
                }
            }

            // The whole text is passed as one string. The order's ID is returned only after the
            // upload task completes, and an exception from the upload reaches the caller instead.
            await DependencyService.Get<IFtpWebRequest>().UploadAsync(_url, sb.ToString(), this._user, this._password, $"INV-{order.ID}-{System.DateTime.Now:yyyy-MM-dd HHmmss}.csv", "Export");

            return order.ID;
        }

        public override async Task<int> CreateSaleOrderAsync(Order order,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            StringBuilder sb = new StringBuilder();
            IList<OrderLine> lines = Data.BusinessLayer.GetOrderLines(order.ID, OrderLineOrderBy.LineNo, OrderByDirection.Ascending);
            for (int i = 0; i < lines.Count; i++)
            {
                OrderLine line = lines[i];
                var transactions = Data.BusinessLayer.GetTransactions(order.ID, line.ID);
                // A line without transactions (a sale entered by quantity) is written once with
                // its own date and quantity, so the order is not sent as an empty file.
                if (transactions.Count == 0)
                {
                    transactions = new List<Transaction> { new Transaction { TransactionDate = line.OrderLineDate, Quantity = line.Quantity } };
                }
                foreach (var tr in transactions)
                {
                    // A substituted transaction uses the line's date, so its row shows
                    // line.Quantity in both quantity columns.
                    sb.Append($"\"{tr.TransactionDate:yyyy-MM-dd HH:mm}\";\"{order.UserID ?? ""}\";\"{order.ID}\";\"{EscapeCsv(order.Reference)}\";\"{line.ProductID}\";\"{EscapeCsv(line.Product?.Name)}\";{line.Quantity};{tr.Quantity}\n");
                }
            }

            await DependencyService.Get<IFtpWebRequest>().UploadAsync(_url, sb.ToString(), this._user, this._password, $"SAL-{order.ID}-{System.DateTime.Now:yyyy-MM-dd HHmmss}.csv", "Export");

            return order.ID;
        }

        public override async Task SyncProductStreamAsync(
            System.IO.Stream stream, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The product file is written into the caller's stream, which is neither rewound nor
            // disposed here.
            await DependencyService.Get<IFtpWebRequest>().DownloadAsync(_url, stream, this._user, this._password, "product.csv", "Import");
        }
    }
}
