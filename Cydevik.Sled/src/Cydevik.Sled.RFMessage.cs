/*
 * Mirrors the Java constants of SDConsts$RFCmdMsg as a managed enum, one member per field named in
 * its IntDefinition attribute. The members are listed out of numeric order, so only the numbers
 * carry meaning. The values run 5 through 17, then 20 through 25, then 50, and no member has 18 or
 * 19.
 */
using Android.Runtime;

namespace Cydevik.Sled {
	// Metadata.xml XPath field reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='SDConsts.RFCmdMsg']/field[@name='WRITE_TAG_ID']"
	public enum RFMessage {
		
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.WRITE_TAG_ID")]
		WriteTagId = 11,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.WRITE_KILL_PASSWORD")]
		WriteKillPassword = 10,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.WRITE_ACCESS_PASSWORD")]
		WriteAccessPassword = 9,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.WRITE")]
		Write = 8,

		/// <summary>
		/// The three firmware-update members are not listed in value order. Start is 23, the update
		/// step is 24 and the end is 25.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.UPDATE_RF_FW_START")]
		UpdateRfFwStart = 23,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.UPDATE_RF_FW_END")]
		UpdateRfFwEnd = 25,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.UPDATE_RF_FW")]
		UpdateRfFw = 24,

		/// <summary>
		/// Unknown is 50, the same integer as SDMessage.UpdateSdFwEnd, so the bare int 50 cannot by
		/// itself show which of these enums it belongs to.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.UNKNOWN")]
		Unknown = 50,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.STOP_INVENTORY")]
		StopInventory = 6,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.RESPONSE_CODE")]
		ResponseCode = 20,

		/// <summary>
		/// Region change start and end are 21 and 22, just after ResponseCode at 20 and just before
		/// the firmware-update run at 23.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.REGION_CHANGE_START")]
		RegionChangeStart = 21,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.REGION_CHANGE_END")]
		RegionChangeEnd = 22,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.READ")]
		Read = 7,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.LOCK")]
		Lock = 15,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.LOCATE")]
		Locate = 17,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.KILL")]
		Kill = 16,

		/// <summary>
		/// Inventory, at 5, is the lowest value in this enum.
		/// </summary>
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.INVENTORY")]
		Inventory = 5,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.BLOCK_WRITE")]
		BlockWrite = 12,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.BLOCK_PERMALOCK")]
		BlockPermalock = 13,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$RFCmdMsg.BLOCK_ERASE")]
		BlockErase = 14,
	}
}
