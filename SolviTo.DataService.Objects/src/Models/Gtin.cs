namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a GTIN (barcode number) of a product.
    /// </summary>
    public class Gtin
    {
        public int ID { get; set; }
        public string ProductID { get; set; }
        public string GtinNo { get; set; }
        public bool Deleted { get; set; }
    }
}
