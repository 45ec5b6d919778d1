/*
 * Declares the managed form of the Java interface co/kr/cydevik/sled/ISledConfig. Each member
 * reads or writes one setting or value of the sled and returns an int or a string. Calls on a
 * Java-backed instance go through the invoker type named in the Register attribute, which finds
 * each Java method by the name and JNI signature on that member and forwards the call over JNI.
 * Getters take no argument, while setters and firmware calls take one int or string and return an
 * int.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled {

	// Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledConfig']"
	[Register ("co/kr/cydevik/sled/ISledConfig", "", "Cydevik.Sled.ISledConfigInvoker")]
	public interface ISledConfig : IJavaObject, IDisposable {
		
		[Register ("SD_GetAutoSleepTimeout", "()I", "GetSD_GetAutoSleepTimeoutHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetAutoSleepTimeout ();
		
		/// <summary>
		/// ()Ljava/lang/String; marks a Java String result, which the binding turns into a .NET
		/// string; the other string getters follow the same pattern.
		/// </summary>
		[Register ("SD_GetBTName", "()Ljava/lang/String;", "GetSD_GetBTNameHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		string SD_GetBTName ();

		[Register ("SD_GetBTVersion", "()Ljava/lang/String;", "GetSD_GetBTVersionHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		string SD_GetBTVersion ();
		
		[Register ("SD_GetBatteryStatus", "()I", "GetSD_GetBatteryStatusHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetBatteryStatus ();
		
		[Register ("SD_GetBootLoaderVersion", "()Ljava/lang/String;", "GetSD_GetBootLoaderVersionHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		string SD_GetBootLoaderVersion ();
		
		[Register ("SD_GetBuzzerLevel", "()I", "GetSD_GetBuzzerLevelHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetBuzzerLevel ();
		
		[Register ("SD_GetBuzzerState", "()I", "GetSD_GetBuzzerStateHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetBuzzerState ();
		
		[Register ("SD_GetChargeState", "()I", "GetSD_GetChargeStateHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetChargeState ();
		
		[Register ("SD_GetModeKeyEnableState", "()I", "GetSD_GetModeKeyEnableStateHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetModeKeyEnableState ();

		[Register ("SD_GetSerialNumber", "()Ljava/lang/String;", "GetSD_GetSerialNumberHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		string SD_GetSerialNumber ();
		
		[Register ("SD_GetTriggerKeyEnableState", "()I", "GetSD_GetTriggerKeyEnableStateHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetTriggerKeyEnableState ();
		
		[Register ("SD_GetTriggerMode", "()I", "GetSD_GetTriggerModeHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_GetTriggerMode ();

		[Register ("SD_GetVersion", "()Ljava/lang/String;", "GetSD_GetVersionHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		string SD_GetVersion ();
		
		/// <summary>
		/// It takes no argument like a getter, yet returns an int as the setters do.
		/// </summary>
		[Register ("SD_ResetConfiguration", "()I", "GetSD_ResetConfigurationHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_ResetConfiguration ();
		
		[Register ("SD_SetAutoSleepTimeout", "(I)I", "GetSD_SetAutoSleepTimeout_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetAutoSleepTimeout (int p0);

		[Register ("SD_SetBTName", "(Ljava/lang/String;)I", "GetSD_SetBTName_Ljava_lang_String_Handler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetBTName (string p0);

		[Register ("SD_SetBuzzerEnable", "(I)I", "GetSD_SetBuzzerEnable_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetBuzzerEnable (int p0);

		[Register ("SD_SetBuzzerLevel", "(I)I", "GetSD_SetBuzzerLevel_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetBuzzerLevel (int p0);
		
		[Register ("SD_SetModeKeyEnable", "(I)I", "GetSD_SetModeKeyEnable_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetModeKeyEnable (int p0);
		
		[Register ("SD_SetTriggerKeyEnable", "(I)I", "GetSD_SetTriggerKeyEnable_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetTriggerKeyEnable (int p0);
		
		[Register ("SD_SetTriggerMode", "(I)I", "GetSD_SetTriggerMode_IHandler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SetTriggerMode (int p0);
		
		/// <summary>
		/// Both firmware calls have the same shape as SD_SetBTName, one string in and an int out.
		/// </summary>
		[Register ("SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_SmartUpdateSLEDFirmware (string p0);
		
		[Register ("SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler:Cydevik.Sled.ISledConfigInvoker, Cydevik.RFR900")]
		int SD_UpdateSLEDFirmware (string p0);
	}
}
