/*
 * Inventory defaults: full power, link profile 2, and a tag population from which Q is derived.
 */
using Syvidex;

namespace TorsaLin.RfidSled
{
    public class InventoryConfig
    {
        public uint RFPowerPercent { get; set; } = 100;
        public LinkProfile LinkProfile { get; set; } = LinkProfile.Profile2;
        public uint TagPopulation { get; set; } = 32;
        /// <summary>
        /// Q is log2(TagPopulation) + 1, truncated to uint and passed through Clamp(0, 15). The
        /// default 32 gives 5 + 1 = 6; 100000 gives 17, which is clamped to 15.
        /// </summary>
        public uint Q => ((uint)(System.Math.Log(TagPopulation, 2) + 1)).Clamp(0u, 15u);
    }
}
