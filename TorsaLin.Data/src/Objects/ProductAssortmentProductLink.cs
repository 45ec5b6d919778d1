using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProductAssortmentProductLink")]
    public class ProductAssortmentProductLink
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Version 3: Key of new table ProductAssortment
        /// </summary>
        public string ProductAssortmentID { get; set; }
        [Indexed]
        public string ProductID { get; set; }

        /// <summary>
        /// Version 3: Navigation property obtained from new table
        /// </summary>
        [Ignore]
        public ProductAssortment ProductAssortment { get; set; }
    }
}
