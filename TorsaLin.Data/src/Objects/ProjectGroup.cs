/*
 * Project group row with name, group number and description. Its Deleted flag is kept in memory
 * and not stored.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProjectGroup")]
    public class ProjectGroup : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        public string Name { get; set; }
        public string ProjectGroupNumber { get; set; }
        public string Description { get; set; }
    }
}
