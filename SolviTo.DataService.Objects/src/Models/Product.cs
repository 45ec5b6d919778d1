/*
 * Holds one product record as a flat set of settable properties: identifiers, pricing, stock
 * placement, weighing limits, tracking switches, durability settings and nutrition declaration
 * values. It has no behaviour of its own. The nullable value types mark fields that may be absent.
 * The bool switches and the DateTime timestamps always carry a value, which is false or
 * DateTime.MinValue when unset.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class Product
    {
        /// <summary>
        /// The product carries a string ID, two further string identifiers ID1 and ID2, and a
        /// separate Guid RowID; Deleted is a stored bool kept on the record itself.
        /// </summary>
        public string ID { get; set; }
        public string ID1 { get; set; }
        public string ID2 { get; set; }
        public Guid RowID { get; set; }
        public bool Deleted { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Prices are nullable doubles, so an unset price stays null instead of reading as 0.
        /// Price, InPrice and TargetPrice each come as a numbered pair, 1 and 2.
        /// </summary>
        public double? Price1 { get; set; }
        public double? Price2 { get; set; }
        public double? InPrice1 { get; set; }
        public double? InPrice2 { get; set; }
        public string VatGroupID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string Info4 { get; set; }
        public string Info5 { get; set; }
        public string Info6 { get; set; }
        public string Info7 { get; set; }
        public string Info8 { get; set; }
        public string Info9 { get; set; }
        /// <summary>
        /// Unit, stock and sale unit each appear twice, as a nullable numeric ID and as a string.
        /// They are independent properties, so setting one leaves the other as it was.
        /// </summary>
        public int? UnitID { get; set; }
        public string Unit { get; set; }
        public int? StockID { get; set; }
        public string Stock { get; set; }
        public double? TargetPrice1 { get; set; }
        public double? TargetPrice2 { get; set; }
        public string StockLocation { get; set; }
        /// <summary>
        /// StockControl and CheckWeighing are plain switches. UpperWeight and LowerWeight are the
        /// two ends of a weight range, and each of them may be null.
        /// </summary>
        public bool StockControl { get; set; }
        public double? UpperWeight { get; set; }
        public double? LowerWeight { get; set; }
        public bool CheckWeighing { get; set; }
        /// <summary>
        /// Net and tare weights each come in four nullable variants, with the suffixes F, D, S and
        /// T.
        /// </summary>
        public double? NetWeightF { get; set; }
        public double? NetWeightD { get; set; }
        public double? NetWeightS { get; set; }
        public double? NetWeightT { get; set; }
        public double? TareWeightF { get; set; }
        public double? TareWeightD { get; set; }
        public double? TareWeightS { get; set; }
        public double? TareWeightT { get; set; }
        public int? SaleUnitID { get; set; }
        public string SaleUnit { get; set; }
        /// <summary>
        /// The three tracking switches are independent bools. FPakInDPak is a nullable int.
        /// </summary>
        public bool TrackSerial { get; set; }
        public bool TrackBatch { get; set; }
        public bool TrackDurabilityDate { get; set; }
        public int? FPakInDPak { get; set; }
        public string EpdNumber { get; set; }
        public int? ProductGroupID { get; set; }
        public int? ProductSubGroupID { get; set; }
        public int? SupplierNumber { get; set; }
        /// <summary>
        /// Durability settings are four numbered additions plus hours and ship values, all nullable
        /// ints, and a free text. DurabilityType is a nullable byte, so it holds a value from 0 to
        /// 255 or null.
        /// </summary>
        public int? DurabilityDateAddition1 { get; set; }
        public int? DurabilityDateAddition2 { get; set; }
        public int? DurabilityDateAddition3 { get; set; }
        public int? DurabilityDateAddition4 { get; set; }
        public int? DurabilityHours { get; set; }
        public int? DurabilityShip { get; set; }
        public string DurabilityText { get; set; }
        public byte? DurabilityType { get; set; }
        /// <summary>
        /// Nutrition declaration values: energy as DeclarationKJoule and DeclarationKCalories, the
        /// main nutrients and portion size, all nullable doubles. Then five extra numeric slots, F1
        /// to F5, each with its own description string, and fifty free-text slots numbered with two
        /// digits, Declaration01 to Declaration50.
        /// </summary>
        public double? DeclarationKJoule { get; set; }
        public double? DeclarationKCalories { get; set; }
        public double? DeclarationFat { get; set; }
        public double? DeclarationSaturatedFat { get; set; }
        public double? DeclarationCarbohydrate { get; set; }
        public double? DeclarationSugar { get; set; }
        public double? DeclarationProtein { get; set; }
        public double? DeclarationSalt { get; set; }
        public double? DeclarationPortionSize { get; set; }
        public double? DeclarationF1 { get; set; }
        public string DeclarationF1Desc { get; set; }
        public double? DeclarationF2 { get; set; }
        public string DeclarationF2Desc { get; set; }
        public double? DeclarationF3 { get; set; }
        public string DeclarationF3Desc { get; set; }
        public double? DeclarationF4 { get; set; }
        public string DeclarationF4Desc { get; set; }
        public double? DeclarationF5 { get; set; }
        public string DeclarationF5Desc { get; set; }
        public string Declaration01 { get; set; }
        public string Declaration02 { get; set; }
        public string Declaration03 { get; set; }
        public string Declaration04 { get; set; }
        public string Declaration05 { get; set; }
        public string Declaration06 { get; set; }
        public string Declaration07 { get; set; }
        public string Declaration08 { get; set; }
        public string Declaration09 { get; set; }
        public string Declaration10 { get; set; }
        public string Declaration11 { get; set; }
        public string Declaration12 { get; set; }
        public string Declaration13 { get; set; }
        public string Declaration14 { get; set; }
        public string Declaration15 { get; set; }
        public string Declaration16 { get; set; }
        public string Declaration17 { get; set; }
        public string Declaration18 { get; set; }
        public string Declaration19 { get; set; }
        public string Declaration20 { get; set; }
        public string Declaration21 { get; set; }
        public string Declaration22 { get; set; }
        public string Declaration23 { get; set; }
        public string Declaration24 { get; set; }
        public string Declaration25 { get; set; }
        public string Declaration26 { get; set; }
        public string Declaration27 { get; set; }
        public string Declaration28 { get; set; }
        public string Declaration29 { get; set; }
        public string Declaration30 { get; set; }
        public string Declaration31 { get; set; }
        public string Declaration32 { get; set; }
        public string Declaration33 { get; set; }
        public string Declaration34 { get; set; }
        public string Declaration35 { get; set; }
        public string Declaration36 { get; set; }
        public string Declaration37 { get; set; }
        public string Declaration38 { get; set; }
        public string Declaration39 { get; set; }
        public string Declaration40 { get; set; }
        public string Declaration41 { get; set; }
        public string Declaration42 { get; set; }
        public string Declaration43 { get; set; }
        public string Declaration44 { get; set; }
        public string Declaration45 { get; set; }
        public string Declaration46 { get; set; }
        public string Declaration47 { get; set; }
        public string Declaration48 { get; set; }
        public string Declaration49 { get; set; }
        public string Declaration50 { get; set; }
        /// <summary>
        /// NutrientText is free text kept beside the declaration fields. AllowPriceChange is a
        /// plain switch that defaults to false.
        /// </summary>
        public string NutrientText { get; set; }
        public bool AllowPriceChange { get; set; }
    }
}
