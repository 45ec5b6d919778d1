/*
 * Lets the Android runtime find the managed wrapper type for a Java class in the
 * co/kr/cydevik/sled package. RegisterPackages gives TypeManager one package prefix and one
 * converter for it. When the converter runs, it builds a static table of Java-to-managed name
 * pairs on its first call and passes the table and the class name to Lookup. Lookup asks
 * TypeManager.LookupTypeMapping for the managed type name and loads that type. The table lives in
 * a static field, so every later lookup reuses the same array.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Tells the runtime which managed wrapper type to create for each Java class of the
	/// co/kr/cydevik/sled package.
	/// </summary>
	internal class __TypeRegistrations {
		/// <summary>
		/// Stays null until the converter first runs, and is then kept for the life of the process.
		/// Each entry is "javaName:managedName". A Java nested class written with $ pairs with a
		/// managed name that uses / between the outer and inner type.
		/// </summary>
		static string[] package_co_kr_cydevik_sled_mappings;
		/// <summary>
		/// Only hands the converter to TypeManager. No table is built here, so registering has the
		/// same cost whether or not any class from the package is ever looked up.
		/// </summary>
		public static void RegisterPackages ()
		{
			// The two arrays are paired by index: the converter at index 0 serves the package
			// prefix at index 0. A new package needs an entry at the same position in both arrays.
			TypeManager.RegisterPackages (
					new string[]{
						"co/kr/cydevik/sled"
					},
					new Converter<string, Type>[]{
						lookup_co_kr_cydevik_sled_package
					}
			);
		}
		/// <summary>
		/// Shared by every package converter. It maps a JNI-style class name such as
		/// "co/kr/cydevik/sled/Reader" to a loaded managed Type, or to null.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			// Yields the managed name only when the class name has an entry in mappings. For
			// example, "co/kr/cydevik/sled/Reader" gives "Cydevik.Sled.Reader".
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// A missing mapping returns null at once. The single-argument Type.GetType also
			// returns null, and does not throw, when the named type cannot be loaded.
			return t == null ? null : Type.GetType (t);
		}
		/// <summary>
		/// klass is the full slash-separated Java name, such as
		/// "co/kr/cydevik/sled/SDConsts$RFPower", not just the simple class name.
		/// </summary>
		static Type lookup_co_kr_cydevik_sled_package (string klass)
		{
			// Builds the table only on the first call. Every later call skips straight to the
			// lookup with the array already stored.
			if (package_co_kr_cydevik_sled_mappings == null) {
				// The entries are in ordinal order of their Java names. "SDConsts" comes before
				// "SDConsts$..." because '$' sorts below letters, and "SelectionCriterias" follows
				// all the "SDConsts" entries. A Java name with no entry here resolves to null.
				package_co_kr_cydevik_sled_mappings = new string[]{
					"co/kr/cydevik/sled/AbstractReader:Cydevik.Sled.AbstractReader",
					"co/kr/cydevik/sled/BTReader:Cydevik.Sled.BTReader",
					"co/kr/cydevik/sled/Reader:Cydevik.Sled.Reader",
					"co/kr/cydevik/sled/SDConsts:Cydevik.Sled.SDConsts",
					"co/kr/cydevik/sled/SDConsts$BCBarcodeMultiNumber:Cydevik.Sled.SDConsts/BCBarcodeMultiNumber",
					"co/kr/cydevik/sled/SDConsts$BCBarcodeTriggerMode:Cydevik.Sled.SDConsts/BCBarcodeTriggerMode",
					"co/kr/cydevik/sled/SDConsts$BCCmdMsg:Cydevik.Sled.SDConsts/BCCmdMsg",
					"co/kr/cydevik/sled/SDConsts$BCCommonResult:Cydevik.Sled.SDConsts/BCCommonResult",
					"co/kr/cydevik/sled/SDConsts$BCKeyFormat:Cydevik.Sled.SDConsts/BCKeyFormat",
					"co/kr/cydevik/sled/SDConsts$BCMultiScanState:Cydevik.Sled.SDConsts/BCMultiScanState",
					"co/kr/cydevik/sled/SDConsts$BCMultiScanType:Cydevik.Sled.SDConsts/BCMultiScanType",
					"co/kr/cydevik/sled/SDConsts$BCResult:Cydevik.Sled.SDConsts/BCResult",
					"co/kr/cydevik/sled/SDConsts$BCState:Cydevik.Sled.SDConsts/BCState",
					"co/kr/cydevik/sled/SDConsts$BTBondState:Cydevik.Sled.SDConsts/BTBondState",
					"co/kr/cydevik/sled/SDConsts$BTCmdMsg:Cydevik.Sled.SDConsts/BTCmdMsg",
					"co/kr/cydevik/sled/SDConsts$BTCommonResult:Cydevik.Sled.SDConsts/BTCommonResult",
					"co/kr/cydevik/sled/SDConsts$BTConnectState:Cydevik.Sled.SDConsts/BTConnectState",
					"co/kr/cydevik/sled/SDConsts$BTResult:Cydevik.Sled.SDConsts/BTResult",
					"co/kr/cydevik/sled/SDConsts$BTState:Cydevik.Sled.SDConsts/BTState",
					"co/kr/cydevik/sled/SDConsts$Msg:Cydevik.Sled.SDConsts/Msg",
					"co/kr/cydevik/sled/SDConsts$RFAccessTimeout:Cydevik.Sled.SDConsts/RFAccessTimeout",
					"co/kr/cydevik/sled/SDConsts$RFCmdMsg:Cydevik.Sled.SDConsts/RFCmdMsg",
					"co/kr/cydevik/sled/SDConsts$RFCommonResult:Cydevik.Sled.SDConsts/RFCommonResult",
					"co/kr/cydevik/sled/SDConsts$RFDutyCycle:Cydevik.Sled.SDConsts/RFDutyCycle",
					"co/kr/cydevik/sled/SDConsts$RFDwell:Cydevik.Sled.SDConsts/RFDwell",
					"co/kr/cydevik/sled/SDConsts$RFHopping:Cydevik.Sled.SDConsts/RFHopping",
					"co/kr/cydevik/sled/SDConsts$RFHoppingChannel:Cydevik.Sled.SDConsts/RFHoppingChannel",
					"co/kr/cydevik/sled/SDConsts$RFInvSessionTarget:Cydevik.Sled.SDConsts/RFInvSessionTarget",
					"co/kr/cydevik/sled/SDConsts$RFMemType:Cydevik.Sled.SDConsts/RFMemType",
					"co/kr/cydevik/sled/SDConsts$RFMode:Cydevik.Sled.SDConsts/RFMode",
					"co/kr/cydevik/sled/SDConsts$RFPower:Cydevik.Sled.SDConsts/RFPower",
					"co/kr/cydevik/sled/SDConsts$RFRegion:Cydevik.Sled.SDConsts/RFRegion",
					"co/kr/cydevik/sled/SDConsts$RFResult:Cydevik.Sled.SDConsts/RFResult",
					"co/kr/cydevik/sled/SDConsts$RFRssi:Cydevik.Sled.SDConsts/RFRssi",
					"co/kr/cydevik/sled/SDConsts$RFSelectionFlag:Cydevik.Sled.SDConsts/RFSelectionFlag",
					"co/kr/cydevik/sled/SDConsts$RFSession:Cydevik.Sled.SDConsts/RFSession",
					"co/kr/cydevik/sled/SDConsts$RFSimpleMode:Cydevik.Sled.SDConsts/RFSimpleMode",
					"co/kr/cydevik/sled/SDConsts$RFSingulation:Cydevik.Sled.SDConsts/RFSingulation",
					"co/kr/cydevik/sled/SDConsts$RFToggle:Cydevik.Sled.SDConsts/RFToggle",
					"co/kr/cydevik/sled/SDConsts$SBBarcodeTriggerMode:Cydevik.Sled.SDConsts/SBBarcodeTriggerMode",
					"co/kr/cydevik/sled/SDConsts$SBCmdMsg:Cydevik.Sled.SDConsts/SBCmdMsg",
					"co/kr/cydevik/sled/SDConsts$SBCommonResult:Cydevik.Sled.SDConsts/SBCommonResult",
					"co/kr/cydevik/sled/SDConsts$SBParam:Cydevik.Sled.SDConsts/SBParam",
					"co/kr/cydevik/sled/SDConsts$SBPresetType:Cydevik.Sled.SDConsts/SBPresetType",
					"co/kr/cydevik/sled/SDConsts$SBResult:Cydevik.Sled.SDConsts/SBResult",
					"co/kr/cydevik/sled/SDConsts$SDBatteryState:Cydevik.Sled.SDConsts/SDBatteryState",
					"co/kr/cydevik/sled/SDConsts$SDBuzzerLevel:Cydevik.Sled.SDConsts/SDBuzzerLevel",
					"co/kr/cydevik/sled/SDConsts$SDBuzzerState:Cydevik.Sled.SDConsts/SDBuzzerState",
					"co/kr/cydevik/sled/SDConsts$SDChargeState:Cydevik.Sled.SDConsts/SDChargeState",
					"co/kr/cydevik/sled/SDConsts$SDCmdMsg:Cydevik.Sled.SDConsts/SDCmdMsg",
					"co/kr/cydevik/sled/SDConsts$SDCommonResult:Cydevik.Sled.SDConsts/SDCommonResult",
					"co/kr/cydevik/sled/SDConsts$SDConnectState:Cydevik.Sled.SDConsts/SDConnectState",
					"co/kr/cydevik/sled/SDConsts$SDHotswapState:Cydevik.Sled.SDConsts/SDHotswapState",
					"co/kr/cydevik/sled/SDConsts$SDModeKeyState:Cydevik.Sled.SDConsts/SDModeKeyState",
					"co/kr/cydevik/sled/SDConsts$SDResult:Cydevik.Sled.SDConsts/SDResult",
					"co/kr/cydevik/sled/SDConsts$SDSleepTimeout:Cydevik.Sled.SDConsts/SDSleepTimeout",
					"co/kr/cydevik/sled/SDConsts$SDState:Cydevik.Sled.SDConsts/SDState",
					"co/kr/cydevik/sled/SDConsts$SDTriggerKeyState:Cydevik.Sled.SDConsts/SDTriggerKeyState",
					"co/kr/cydevik/sled/SDConsts$SDTriggerMode:Cydevik.Sled.SDConsts/SDTriggerMode",
					"co/kr/cydevik/sled/SDConsts$SymbologyType:Cydevik.Sled.SDConsts/SymbologyType",
					"co/kr/cydevik/sled/SelectionCriterias:Cydevik.Sled.SelectionCriterias",
					"co/kr/cydevik/sled/SelectionCriterias$Criteria:Cydevik.Sled.SelectionCriterias/Criteria",
					"co/kr/cydevik/sled/SelectionCriterias$Result:Cydevik.Sled.SelectionCriterias/Result",
					"co/kr/cydevik/sled/SelectionCriterias$SCActionType:Cydevik.Sled.SelectionCriterias/SCActionType",
					"co/kr/cydevik/sled/SelectionCriterias$SCMemType:Cydevik.Sled.SelectionCriterias/SCMemType",
				};
			}
			// Passes the shared table and the requested Java name to Lookup. The result is either
			// the loaded wrapper Type or null.
			return Lookup (package_co_kr_cydevik_sled_mappings, klass);
		}
	}
}
