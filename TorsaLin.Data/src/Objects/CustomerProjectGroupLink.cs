/*
 * Row of the CustomerProjectGroupLink table that pairs a customer number with a project group ID
 * under its own string primary key.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("CustomerProjectGroupLink")]
    public class CustomerProjectGroupLink : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        /// <summary>
        /// Held in memory only, because Ignore keeps this flag out of the table columns.
        /// </summary>
        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// CustomerNo
        /// </summary>
        public string CustomerNo { get; set; }
        /// <summary>
        /// ProjectGroupID
        /// </summary>
        public string ProjectGroupID { get; set; }
    }
}
