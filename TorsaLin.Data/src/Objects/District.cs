using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// District lookup row; only ID is required.
    /// </summary>
    [Table("District")]
    public class District
    {
        [PrimaryKey]
        public string ID { get; set; }
        /// <summary>
        /// Name can be NULL
        /// </summary>
        public string Name { get; set; }
    }
}
