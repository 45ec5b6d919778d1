/*
 * Link row pairing a project group ID with a project ID under its own string key. Deleted is not a
 * table column.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProjectGroupLink")]
    public class ProjectGroupLink : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        /// <summary>
        /// ProjectGroupID
        /// </summary>
        public string ProjectGroupID { get; set; }
        /// <summary>
        /// ProjectID
        /// </summary>
        public string ProjectID { get; set; }
    }
}
