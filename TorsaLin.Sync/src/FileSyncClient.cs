/*
 * Writes an order as a semicolon-separated CSV file through the IFilePicker service and reads the
 * product file back through it. Both order methods load the order's lines sorted by line number
 * and append a row for each transaction of each line to a StringBuilder. They then encode the text
 * as UTF-8 and write it in one call to a stream named after the order ID and the current local
 * time.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using TorsaLin.Data;
using TorsaLin.Data.Objects;

namespace TorsaLin.Sync
{
    class FileSyncClient : BaseSyncClient
    {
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
                    // Inventory rows start with the fixed "INV" and "F" fields and leave two empty
                    // fields after the reference. They carry i, the zero-based position in the
                    // sorted list, so the third line gets 2 whatever its LineNo. A line with no
                    // transactions writes no row.
                    sb.Append($"\"INV\";\"F\";\"{tr.TransactionDate:yyyy-MM-dd HH:mm}\";\"{order.ID}\";\"{EscapeCsv(order.Reference)}\";;;{i};\"{line.ProductID}\";\"{EscapeCsv(line.Product?.Name)}\";{line.Quantity};{tr.Quantity}\n");
                }
            }

            // The name's timestamp includes seconds, so repeated exports of one order get
            // different files. The using block disposes the stream once the awaited write has
            // finished.
            using (var dest = DependencyService.Get<IFilePicker>().GetFileOutputStream($"INV-{order.ID}-{System.DateTime.Now:yyyy-MM-dd HHmmss}.csv", "InventoryOrders"))
            {
                // Encoding.GetBytes adds no byte order mark, so the file holds only the row text.
                byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
                await dest.WriteAsync(bytes, 0, bytes.Length, cancellationToken);
                return order.ID;
            }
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
                    // Sale rows carry no row index, and a null UserID writes an empty quoted
                    // field.
                    sb.Append($"\"{tr.TransactionDate:yyyy-MM-dd HH:mm}\";\"{order.UserID ?? ""}\";\"{order.ID}\";\"{EscapeCsv(order.Reference)}\";\"{line.ProductID}\";\"{EscapeCsv(line.Product?.Name)}\";{line.Quantity};{tr.Quantity}\n");
                }
            }

            using (var dest = DependencyService.Get<IFilePicker>().GetFileOutputStream($"SAL-{order.ID}-{System.DateTime.Now:yyyy-MM-dd HHmmss}.csv", "SaleOrders"))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
                await dest.WriteAsync(bytes, 0, bytes.Length, cancellationToken);
                return order.ID;
            }
        }

        public override async Task SyncProductStreamAsync(
            System.IO.Stream stream, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var input = DependencyService.Get<IFilePicker>().GetFileInputStream("product.csv", null))
            {
                // The caller owns the destination stream and it stays open; only the input stream
                // is disposed here.
                await input.CopyToAsync(stream, 4096, cancellationToken);
            }
        }
    }
}
