using TorsaLin.Data.Objects;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace TorsaLin.Sync
{
    /// <summary>
    /// Operations that a sync back end provides for sending orders and receiving product data.
    /// </summary>
    internal abstract class BaseSyncClient
    {
        public abstract Task<int> CreateSaleOrderAsync(Order order, CancellationToken cancellationToken = default);
        public abstract Task<int> CreateInventoryOrderAsync(Order order, CancellationToken cancellationToken = default);

        public abstract Task SyncProductStreamAsync(Stream stream, CancellationToken cancellationToken = default);

        /// <summary>
        /// Doubles the quotes in a value written between quotes in an exported CSV row; null gives "".
        /// </summary>
        protected static string EscapeCsv(string value)
        {
            return (value ?? "").Replace("\"", "\"\"");
        }
    }
}
