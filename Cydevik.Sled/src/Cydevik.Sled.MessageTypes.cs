/*
 * Maps five Java int constants of the nested class SDConsts$Msg to enum members 0 through 4, and
 * each IntDefinition names the Java field whose value its member must equal.
 */
using Android.Runtime;

namespace Cydevik.Sled {
	// Metadata.xml XPath field reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='SDConsts.Msg']/field[@name='RFMsg']"
	public enum MessageTypes {
		
		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$Msg.RFMsg")]
		RFMessage = 0,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$Msg.SDMsg")]
		SDMessage = 1,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$Msg.BCMsg")]
		BCMessage = 2,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$Msg.BTMsg")]
		BTMessage = 3,

		[IntDefinition (null, JniField = "co/kr/cydevik/sled/SDConsts$Msg.SBMsg")]
		SBMessage = 4,
	}
}
