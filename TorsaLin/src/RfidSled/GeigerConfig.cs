/*
 * Inventory settings extended with one EPC, which this type only stores.
 */
using Syvidex.Data.Epc;

namespace TorsaLin.RfidSled
{
    public class GeigerConfig : InventoryConfig
    {
        public EPC Epc { get; set; }
    }
}
