using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Order delivery type lookup row keyed by ID.
    /// </summary>
    [Table("OrderDeliveryType")]
    public class OrderDeliveryType
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }
        public string Code { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
    }
}
