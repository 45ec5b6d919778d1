/*
 * Language table row holding a string ID and its value.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table ("Language")]
    public class Language
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string Value { get; set; }
    }
}
