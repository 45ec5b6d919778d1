/*
 * Stores local key/value settings grouped by context. SQLite assigns the integer ID when a row is
 * inserted.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("LocalConfigurationValue")]
    internal class LocalConfigurationValue
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        [Indexed]
        public string Context { get; set; }
        [Indexed]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
