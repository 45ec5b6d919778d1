/*
 * Package type row holding a name under a string key. Its Deleted flag stays in memory only.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("PackageType")]
    public class PackageType : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        public string Name { get; set; }
    }
}
