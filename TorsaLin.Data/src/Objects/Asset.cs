using System;
using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Represents an asset in the system.
    /// </summary>
    [Table("Asset")]
    public class Asset : IUpdatable<int>
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [PrimaryKey]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets whether object is deleted.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the supplier number.
        /// </summary>
        /// <value>The supplier number.</value>
        public int? SupplierNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the standard stock location.
        /// </summary>
        /// <value>The name of the standard stock location.</value>
        public string StandardStockLococation { get; set; }

        /// <summary>
        /// Gets or sets the standard stock ID.
        /// </summary>
        /// <value>The standard stock ID.</value>
        public int? StandardStockID { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string Serial { get; set; }

        /// <summary>
        /// Gets or sets the purchase date of the asset.
        /// </summary>
        /// <value>The purchase date.</value>
        public DateTime? PurchaseDate { get; set; }

        /// <summary>
        /// Gets or sets the product ID of the asset.
        /// </summary>
        /// <value>The product ID.</value>
        public string ProductID { get; set; }

        /// <summary>
        /// Gets or sets the ID in the administration system. This might be a GUID.
        /// </summary>
        /// <value>The asset ID in administration system.</value>
        public string ExternalAssetID { get; set; }
    }
}
