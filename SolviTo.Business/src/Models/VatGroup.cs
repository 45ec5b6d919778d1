namespace SolviTo.Business.Models
{
    /// <summary>
    /// Class that represents a VAT group.
    /// </summary>
    public class VatGroup
    {
        /// <summary>
        /// Code of the VAT group.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Name of the VAT group.
        /// </summary>
        public string Name { get; set; }
    }
}
