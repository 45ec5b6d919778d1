using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Stored under table name CustomerProjectLink2, so renaming the table attribute points at a
    /// different table.
    /// </summary>
    [Table("CustomerProjectLink2")]
    public class CustomerProjectLink : IUpdatable<string>
    {
        /// <summary>Default Empty row Id, PK of this table</summary>
        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Not a column; only carries the deletion flag during synchronization.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>Project Group Name</summary>
        public string GroupName { get; set; }

        /// <summary>CustomerNo</summary>
        public string CustomerNo { get; set; }

        /// <summary>Project Number</summary>
        public string ProjectID { get; set; }
    }
}
