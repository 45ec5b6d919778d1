using Newtonsoft.Json;
using SQLite;
using System.Diagnostics;
using System.Linq;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Product row; Deleted, VatGroup and ImageInfo are not stored, and JsonIgnore members are
    /// skipped when copying from the server.
    /// </summary>
    [DebuggerDisplay("{ID}: {Name}")]
    [Table("Product")]
    public class Product : IUpdatable<string>
    {
        /// <summary>
        /// Product Id
        /// </summary>
        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Not a column; only carries the deletion flag during synchronization.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// AdditionalUnitProduct Id
        /// </summary>
        [Indexed]
        public string ID1 { get; set; }
        /// <summary>
        /// AdditionalUnitProduct Id
        /// </summary>
        [Indexed]
        public string ID2 { get; set; }

        /// <summary>
        /// Product Name
        /// </summary>
        [Indexed]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        private string _name;

        /// <summary>
        /// Lower case Name property for indexing purpose
        /// </summary>
        [JsonIgnore, Indexed]
        public string NameLC
        {
            // Derived from Name on every read; lower-invariant keeps searches culture-independent.
            // Null Name gives null.
            get
            {
                return _name?.ToLowerInvariant();
            }
            // Empty setter lets SQLite-net map the column; JsonIgnore keeps it out of server data.
            set { }
        }

        /// <summary>
        /// Product Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// UnitId
        /// </summary>
        public string UnitID { get; set; }
        # region unit navigation property
        /// <summary>
        /// This should not be synchronized, associated with UnitID during synchronization
        /// </summary>
        public string Unit { get; set; }
        #endregion
        /// <summary>
        /// Unit Price
        /// </summary>
        public double? Price1 { get; set; }
        /// <summary>
        /// Unit Price (operational)
        /// </summary>
        public double? Price2 { get; set; }
        /// <summary>
        /// Unit In Price
        /// </summary>        
        public double? InPrice1 { get; set; }
        /// <summary>
        /// Unit In Price (operational)
        /// </summary>
        public double? InPrice2 { get; set; }
        /// <summary>
        /// Vat Group
        /// </summary>
        public string VatGroupID { get; set; }

        # region feature properties

        /// <summary>
        /// Need for serial number tracing and controlling transactions
        /// </summary>
        public bool TrackSerial { get; set; }

        /// <summary>
        /// Need for batch number tracing and controlling transactions
        /// </summary>
        public bool TrackBatch { get; set; }

        /// <summary>
        /// Need for durability date tracing and controlling transactions
        /// </summary>
        public bool TrackDurabilityDate { get; set; }

        /// <summary>
        /// Factor for Package/Display according to Package
        /// It will be hidden from getproduct objects
        /// </summary>
        public double? FPakInDPak { get; set; }

        #endregion

        #region user defined notes

        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string Info4 { get; set; }
        public string Info5 { get; set; }
        public string Info6 { get; set; }
        public string Info7 { get; set; }
        public string Info8 { get; set; }
        public string Info9 { get; set; }

        /// <summary>
        /// Stored locally but never taken from server JSON.
        /// </summary>
        [JsonIgnore]
        public double StockQuantity { get; set; }

        #endregion

        /// <summary>
        /// EPD Number
        /// </summary>
        [Indexed]
        public string EpdNumber { get; set; }

        /// <summary>
        /// ProductGroupId
        /// </summary>
        public string ProductGroupID { get; set; }
        /// <summary>
        /// ProductSubgroupId
        /// </summary>
        public string ProductSubGroupID { get; set; }
        public string SupplierNumber { get; set; }

        /// <summary>
        /// Nullable Lookup value for Durability hours
        /// </summary>
        public int? DurabilityHours { get; set; }

        /// <summary>
        /// VatGroup navigation property based on VatGroupID
        /// </summary>
        [JsonIgnore, Ignore]
        public VatGroup VatGroup { get; internal set; }

        /// <summary>
        /// ImageInfo navigation property,
        /// which can be empty, dependant on operational data and not returned from BLL
        /// </summary>
        [JsonIgnore, Ignore]
        public IProductImageInfo ImageInfo { get; internal set; }

        /// <summary>
        /// StockId
        /// </summary>
        public string StockID { get; set; }

        /// <summary>StockLocation</summary>
        public string StockLocation { get; set; }

        /// <summary>
        /// IsFavorite is part of product but does not come from bll part of the object
        /// THis is why this property is marked to be ignored by Newtonsoft Json... (so it dosent copy it from web app)
        /// </summary>
        [JsonIgnore]
        public bool IsFavorite { get; set; }
    }
}
