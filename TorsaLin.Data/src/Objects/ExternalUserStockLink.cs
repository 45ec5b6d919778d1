/*
 * Row of ExternalUserStockLink2 that ties a user ID to a stock ID under an integer key.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ExternalUserStockLink2")]
    public class ExternalUserStockLink : IUpdatable<int>
    {
        /// <summary>
        /// Primary
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }

        /// <summary>
        /// This is not a column and lives in memory only.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// Contact ID
        /// </summary>
        public string UserID { get; set; }
        /// <summary>
        /// Stock identifier paired with UserID in this link row.
        /// </summary>
        public string StockID { get; set; }
    }
}
