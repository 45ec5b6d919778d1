/*
 * Package record linking a type, a state and its order, plus optional quantity, gross weight and
 * gross volume, a pallet number and Sscc text.
 */
namespace SolviTo.DataService.Objects
{
    public class Package : NumericDataObject
    {
        public PackageType Type { get; set; }
        public PackageState State { get; set; }
        /// <summary>
        /// Typed as OrderIdentification, so any order subtype can be assigned here.
        /// </summary>
        public OrderIdentification Order { get; set; }
        public double? Quantity { get; set; }
        public double? GrossWeight { get; set; }
        public double? GrossVolume { get; set; }
        public string PalletNo { get; set; }
        public string Sscc { get; set; }
    }
}
