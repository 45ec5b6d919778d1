/*
 * Mirrors the Java constants of SDConsts$SDCmdMsg as a managed enum, each member tied by its
 * IntDefinition to the upper-case field it names. The values fall in two bands, 41 through 51 and
 * 66 through 69, and are listed out of numeric order.
 */
using Android.Runtime;

namespace Cydevik.Sled {
	// Metadata.xml XPath field reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='SDConsts.SDCmdMsg']/field[@name='SLED_BATTERY_STATE_CHANGED']"
	public enum SDMessage {
		
		/// <summary>
		/// The 41 to 51 band skips 44, since no member here has that value.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_BATTERY_STATE_CHANGED")]
		SledBatteryStateChanged = 43,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_HOTSWAP_STATE_CHANGED")]
		SledHotswapStateChanged = 69,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_INVENTORY_STATE_CHANGED")]
		SledInventoryStateChanged = 46,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_MODE_CHANGED")]
		SledModeChanged = 45,

		/// <summary>
		/// At 51 this is the top of the lower band.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_UNKNOWN_DISCONNECTED")]
		SledUnknownDisconnected = 51,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.SLED_WAKEUP")]
		SledWakeup = 47,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.TRIGGER_PRESSED")]
		TriggerPressed = 41,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.TRIGGER_RELEASED")]
		TriggerReleased = 42,

		/// <summary>
		/// The boot update uses start 66, step 67 and end 68. The listing puts the step first, then
		/// end, then start.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_BOOT")]
		UpdateSdBoot = 67,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_BOOT_END")]
		UpdateSdBootEnd = 68,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_BOOT_START")]
		UpdateSdBootStart = 66,

		/// <summary>
		/// The firmware update follows the same pattern as the boot update, with start 48, step 49
		/// and end 50.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_FW")]
		UpdateSdFw = 49,

		/// <summary>
		/// UpdateSdFwEnd shares the value 50 with RFMessage.Unknown.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_FW_END")]
		UpdateSdFwEnd = 50,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SDCmdMsg.UPDATE_SD_FW_START")]
		UpdateSdFwStart = 48,
	}
}
