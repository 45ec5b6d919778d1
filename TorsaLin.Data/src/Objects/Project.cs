/*
 * Project row with name, project number and description under a string key. Deleted is held in
 * memory only.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Project")]
    public class Project : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        public string Name { get; set; }
        public string ProjectNumber { get; set; }
        public string Description { get; set; }
    }
}
