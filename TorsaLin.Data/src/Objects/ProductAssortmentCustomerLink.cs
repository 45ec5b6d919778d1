using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProductAssortmentCustomerLink")]
    public class ProductAssortmentCustomerLink
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Version 3: Key of new table ProductAssortment
        /// </summary>
        public string ProductAssortmentID { get; set; }

        [Indexed]
        public string CustomerNo { get; set; }

        /// <summary>
        /// Version 3: Navigation property obtained from new table
        /// </summary>
        [Ignore]
        public ProductAssortment ProductAssortment { get; set; }
    } 
}
