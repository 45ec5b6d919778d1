/*
 * Mirrors five constants of the Java class SDConsts$SBCmdMsg as a managed enum whose values fill
 * 86 through 90 with no gap.
 */
using Android.Runtime;

namespace Cydevik.Sled {
	// Metadata.xml XPath field reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='SDConsts.SBCmdMsg']/field[@name='BARCODE_READ']"
	public enum SBMessage {
		
		/// <summary>
		/// BarcodeRead is 88. It sits between the trigger pair at 86 and 87 and the reset-config
		/// pair at 89 and 90, so listing order differs from numeric order.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SBCmdMsg.BARCODE_READ")]
		BarcodeRead = 88,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SBCmdMsg.BARCODE_RESET_CONFIG_END")]
		BarcodeResetConfigEnd = 90,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SBCmdMsg.BARCODE_RESET_CONFIG_START")]
		BarcodeResetConfigStart = 89,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SBCmdMsg.BARCODE_TRIGGER_PRESSED_SLED")]
		BarcodeTriggerPressedSled = 86,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$SBCmdMsg.BARCODE_TRIGGER_RELEASED_SLED")]
		BarcodeTriggerReleasedSled = 87,
	}
}
