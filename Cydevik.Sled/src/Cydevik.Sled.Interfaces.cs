using System;
using Android.Runtime;
using Android.Bluetooth;

namespace Cydevik.Sled
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/IBarcodeController", "", "Cydevik.Sled.IBarcodeControllerInvoker")]
    public interface IBarcodeController : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeKeyFormat' and count(parameter)=0]"
        [Register ("BC_GetBarcodeKeyFormat", "()I", "GetBC_GetBarcodeKeyFormatHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeKeyFormat ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeMultiScanNumber' and count(parameter)=0]"
        [Register ("BC_GetBarcodeMultiScanNumber", "()I", "GetBC_GetBarcodeMultiScanNumberHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeMultiScanNumber ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeMultiScanState' and count(parameter)=0]"
        [Register ("BC_GetBarcodeMultiScanState", "()I", "GetBC_GetBarcodeMultiScanStateHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeMultiScanState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeMultiScanType' and count(parameter)=0]"
        [Register ("BC_GetBarcodeMultiScanType", "()I", "GetBC_GetBarcodeMultiScanTypeHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeMultiScanType ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeState' and count(parameter)=0]"
        [Register ("BC_GetBarcodeState", "()I", "GetBC_GetBarcodeStateHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_GetBarcodeTriggerMode' and count(parameter)=0]"
        [Register ("BC_GetBarcodeTriggerMode", "()I", "GetBC_GetBarcodeTriggerModeHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_GetBarcodeTriggerMode ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_PauseBarcode' and count(parameter)=0]"
        [Register ("BC_PauseBarcode", "()I", "GetBC_PauseBarcodeHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_PauseBarcode ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_ResumeBarcode' and count(parameter)=0]"
        [Register ("BC_ResumeBarcode", "()I", "GetBC_ResumeBarcodeHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_ResumeBarcode ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_ResumeBarcode' and count(parameter)=1 and parameter[1][@type='co.kr.cydevik.sled.BCResumeListener']]"
        [Register ("BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V", "GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        void BC_ResumeBarcode (global::Cydevik.Sled.IBCResumeListener p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetBarcodeKeyFormat' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("BC_SetBarcodeKeyFormat", "(I)I", "GetBC_SetBarcodeKeyFormat_IHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetBarcodeKeyFormat (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetBarcodeMultiScan' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("BC_SetBarcodeMultiScan", "(I)I", "GetBC_SetBarcodeMultiScan_IHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetBarcodeMultiScan (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetBarcodeMultiScanNumber' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("BC_SetBarcodeMultiScanNumber", "(I)I", "GetBC_SetBarcodeMultiScanNumber_IHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetBarcodeMultiScanNumber (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetBarcodeMultiScanType' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("BC_SetBarcodeMultiScanType", "(I)I", "GetBC_SetBarcodeMultiScanType_IHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetBarcodeMultiScanType (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetBarcodeTriggerMode' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("BC_SetBarcodeTriggerMode", "(I)I", "GetBC_SetBarcodeTriggerMode_IHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetBarcodeTriggerMode (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBarcodeController']/method[@name='BC_SetTriggerState' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("BC_SetTriggerState", "(Z)I", "GetBC_SetTriggerState_ZHandler:Cydevik.Sled.IBarcodeControllerInvoker, Cydevik.RFR900")]
        int BC_SetTriggerState (bool p0);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/IBluetoothManager", "", "Cydevik.Sled.IBluetoothManagerInvoker")]
    public interface IBluetoothManager : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_Connect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("BT_Connect", "(Ljava/lang/String;)I", "GetBT_Connect_Ljava_lang_String_Handler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        int BT_Connect (string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_Disable' and count(parameter)=0]"
        [Register ("BT_Disable", "()Z", "GetBT_DisableHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_Disable ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_Disconnect' and count(parameter)=0]"
        [Register ("BT_Disconnect", "()I", "GetBT_DisconnectHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        int BT_Disconnect ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_Enable' and count(parameter)=0]"
        [Register ("BT_Enable", "()Z", "GetBT_EnableHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_Enable ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_GetConnectState' and count(parameter)=0]"
        [Register ("BT_GetConnectState", "()I", "GetBT_GetConnectStateHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        int BT_GetConnectState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_GetConnectedDeviceAddr' and count(parameter)=0]"
        [Register ("BT_GetConnectedDeviceAddr", "()Ljava/lang/String;", "GetBT_GetConnectedDeviceAddrHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        string BT_GetConnectedDeviceAddr ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_GetConnectedDeviceName' and count(parameter)=0]"
        [Register ("BT_GetConnectedDeviceName", "()Ljava/lang/String;", "GetBT_GetConnectedDeviceNameHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        string BT_GetConnectedDeviceName ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_GetPairedDevices' and count(parameter)=0]"
        [Register ("BT_GetPairedDevices", "()Ljava/util/Set;", "GetBT_GetPairedDevicesHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        System.Collections.Generic.ICollection<BluetoothDevice> BT_GetPairedDevices ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_IsEnabled' and count(parameter)=0]"
        [Register ("BT_IsEnabled", "()Z", "GetBT_IsEnabledHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_IsEnabled ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_StartScan' and count(parameter)=0]"
        [Register ("BT_StartScan", "()Z", "GetBT_StartScanHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_StartScan ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_StopScan' and count(parameter)=0]"
        [Register ("BT_StopScan", "()Z", "GetBT_StopScanHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_StopScan ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_UnpairAllDevices' and count(parameter)=0]"
        [Register ("BT_UnpairAllDevices", "()Z", "GetBT_UnpairAllDevicesHandler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_UnpairAllDevices ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IBluetoothManager']/method[@name='BT_UnpairDevice' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("BT_UnpairDevice", "(Ljava/lang/String;)Z", "GetBT_UnpairDevice_Ljava_lang_String_Handler:Cydevik.Sled.IBluetoothManagerInvoker, Cydevik.RFR900")]
        bool BT_UnpairDevice (string p0);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/IRfidAccess", "", "Cydevik.Sled.IRfidAccessInvoker")]
    public interface IRfidAccess : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_BlockErase' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
        [Register ("RF_BlockErase", "(IIILjava/lang/String;)I", "GetRF_BlockErase_IIILjava_lang_String_Handler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_BlockErase (int p0, int p1, int p2, string p3);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_BlockPermalock' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
        [Register ("RF_BlockPermalock", "(IIILjava/lang/String;)I", "GetRF_BlockPermalock_IIILjava_lang_String_Handler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_BlockPermalock (int p0, int p1, int p2, string p3);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_BlockWrite' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register ("RF_BlockWrite", "(IILjava/lang/String;Ljava/lang/String;)I", "GetRF_BlockWrite_IILjava_lang_String_Ljava_lang_String_Handler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_BlockWrite (int p0, int p1, string p2, string p3);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_KILL' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
        [Register ("RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_KILL (string p0, string p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_LOCK' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
        [Register ("RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_LOCK (string p0, string p1, string p2, bool p3);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_READ' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean']]"
        [Register ("RF_READ", "(IIILjava/lang/String;Z)I", "GetRF_READ_IIILjava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_READ (int p0, int p1, int p2, string p3, bool p4);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_WRITE' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean']]"
        [Register ("RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_WRITE (int p0, int p1, string p2, string p3, bool p4);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_WriteAccessPassword' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
        [Register ("RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_WriteAccessPassword (string p0, string p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_WriteKillPassword' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
        [Register ("RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_WriteKillPassword (string p0, string p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidAccess']/method[@name='RF_WriteTagID' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
        [Register ("RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler:Cydevik.Sled.IRfidAccessInvoker, Cydevik.RFR900")]
        int RF_WriteTagID (int p0, string p1, string p2, bool p3);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/IRfidConfig", "", "Cydevik.Sled.IRfidConfigInvoker")]
    public interface IRfidConfig : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetAccessTimeout' and count(parameter)=0]"
        [Register ("RF_GetAccessTimeout", "()I", "GetRF_GetAccessTimeoutHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetAccessTimeout ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetAvailableRegionAtThisDevice' and count(parameter)=0]"
        [Register ("RF_GetAvailableRegionAtThisDevice", "()Ljava/lang/String;", "GetRF_GetAvailableRegionAtThisDeviceHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        string RF_GetAvailableRegionAtThisDevice ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetDutyCycle' and count(parameter)=0]"
        [Register ("RF_GetDutyCycle", "()I", "GetRF_GetDutyCycleHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetDutyCycle ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetDwelltime' and count(parameter)=0]"
        [Register ("RF_GetDwelltime", "()I", "GetRF_GetDwelltimeHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetDwelltime ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetInventorySessionTarget' and count(parameter)=0]"
        [Register ("RF_GetInventorySessionTarget", "()I", "GetRF_GetInventorySessionTargetHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetInventorySessionTarget ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetLibVersion' and count(parameter)=0]"
        [Register ("RF_GetLibVersion", "()Ljava/lang/String;", "GetRF_GetLibVersionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        string RF_GetLibVersion ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetMaxSingulationControl' and count(parameter)=0]"
        [Register ("RF_GetMaxSingulationControl", "()I", "GetRF_GetMaxSingulationControlHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetMaxSingulationControl ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetMinSingulationControl' and count(parameter)=0]"
        [Register ("RF_GetMinSingulationControl", "()I", "GetRF_GetMinSingulationControlHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetMinSingulationControl ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetRFIDVersion' and count(parameter)=0]"
        [Register ("RF_GetRFIDVersion", "()Ljava/lang/String;", "GetRF_GetRFIDVersionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        string RF_GetRFIDVersion ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetRFMode' and count(parameter)=0]"
        [Register ("RF_GetRFMode", "()I", "GetRF_GetRFModeHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetRFMode ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetRadioPowerState' and count(parameter)=0]"
        [Register ("RF_GetRadioPowerState", "()I", "GetRF_GetRadioPowerStateHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetRadioPowerState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetRegion' and count(parameter)=0]"
        [Register ("RF_GetRegion", "()I", "GetRF_GetRegionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetRegion ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetRssiTrackingState' and count(parameter)=0]"
        [Register ("RF_GetRssiTrackingState", "()I", "GetRF_GetRssiTrackingStateHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetRssiTrackingState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetSelection' and count(parameter)=0]"
        [Register ("RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;", "GetRF_GetSelectionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        global::Cydevik.Sled.SelectionCriterias RF_GetSelection ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetSelectionFlag' and count(parameter)=0]"
        [Register ("RF_GetSelectionFlag", "()I", "GetRF_GetSelectionFlagHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetSelectionFlag ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetSession' and count(parameter)=0]"
        [Register ("RF_GetSession", "()I", "GetRF_GetSessionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetSession ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetSingulationControl' and count(parameter)=0]"
        [Register ("RF_GetSingulationControl", "()I", "GetRF_GetSingulationControlHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetSingulationControl ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_GetToggle' and count(parameter)=0]"
        [Register ("RF_GetToggle", "()I", "GetRF_GetToggleHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_GetToggle ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_ModuleReboot' and count(parameter)=0]"
        [Register ("RF_ModuleReboot", "()I", "GetRF_ModuleRebootHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_ModuleReboot ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_RemoveSelection' and count(parameter)=0]"
        [Register ("RF_RemoveSelection", "()I", "GetRF_RemoveSelectionHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_RemoveSelection ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_ResetConfigToFactoryDefaults' and count(parameter)=0]"
        [Register ("RF_ResetConfigToFactoryDefaults", "()I", "GetRF_ResetConfigToFactoryDefaultsHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_ResetConfigToFactoryDefaults ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetAccessTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetAccessTimeout", "(I)I", "GetRF_SetAccessTimeout_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetAccessTimeout (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetDutyCycle' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetDutyCycle", "(I)I", "GetRF_SetDutyCycle_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetDutyCycle (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetDwelltime' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetDwelltime", "(I)I", "GetRF_SetDwelltime_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetDwelltime (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetInventorySessionTarget' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetInventorySessionTarget", "(I)I", "GetRF_SetInventorySessionTarget_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetInventorySessionTarget (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetRFMode' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetRFMode", "(I)I", "GetRF_SetRFMode_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetRFMode (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetRadioPowerState' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetRadioPowerState", "(I)I", "GetRF_SetRadioPowerState_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetRadioPowerState (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetRegion' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetRegion", "(I)I", "GetRF_SetRegion_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetRegion (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetRssiTrackingState' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetRssiTrackingState", "(I)I", "GetRF_SetRssiTrackingState_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetRssiTrackingState (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetSelection' and count(parameter)=1 and parameter[1][@type='co.kr.cydevik.sled.SelectionCriterias']]"
        [Register ("RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I", "GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetSelection (global::Cydevik.Sled.SelectionCriterias p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetSelectionFlag' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetSelectionFlag", "(I)I", "GetRF_SetSelectionFlag_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetSelectionFlag (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetSession' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetSession", "(I)I", "GetRF_SetSession_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetSession (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetSingulationControl' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register ("RF_SetSingulationControl", "(III)I", "GetRF_SetSingulationControl_IIIHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetSingulationControl (int p0, int p1, int p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_SetToggle' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("RF_SetToggle", "(I)I", "GetRF_SetToggle_IHandler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_SetToggle (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidConfig']/method[@name='RF_UpdateRFIDFirmware' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I", "GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler:Cydevik.Sled.IRfidConfigInvoker, Cydevik.RFR900")]
        int RF_UpdateRFIDFirmware (string p0);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidInventory']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/IRfidInventory", "", "Cydevik.Sled.IRfidInventoryInvoker")]
    public interface IRfidInventory : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidInventory']/method[@name='RF_PerformInventory' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
        [Register ("RF_PerformInventory", "(ZZZ)I", "GetRF_PerformInventory_ZZZHandler:Cydevik.Sled.IRfidInventoryInvoker, Cydevik.RFR900")]
        int RF_PerformInventory (bool p0, bool p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidInventory']/method[@name='RF_PerformInventoryForLocating' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("RF_PerformInventoryForLocating", "(Ljava/lang/String;)I", "GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler:Cydevik.Sled.IRfidInventoryInvoker, Cydevik.RFR900")]
        int RF_PerformInventoryForLocating (string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidInventory']/method[@name='RF_PerformInventoryWithLocating' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
        [Register ("RF_PerformInventoryWithLocating", "(ZZZ)I", "GetRF_PerformInventoryWithLocating_ZZZHandler:Cydevik.Sled.IRfidInventoryInvoker, Cydevik.RFR900")]
        int RF_PerformInventoryWithLocating (bool p0, bool p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='IRfidInventory']/method[@name='RF_StopInventory' and count(parameter)=0]"
        [Register ("RF_StopInventory", "()I", "GetRF_StopInventoryHandler:Cydevik.Sled.IRfidInventoryInvoker, Cydevik.RFR900")]
        int RF_StopInventory ();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISerialManager']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/ISerialManager", "", "Cydevik.Sled.ISerialManagerInvoker")]
    public interface ISerialManager : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISerialManager']/method[@name='SD_Connect' and count(parameter)=0]"
        [Register ("SD_Connect", "()I", "GetSD_ConnectHandler:Cydevik.Sled.ISerialManagerInvoker, Cydevik.RFR900")]
        int SD_Connect ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISerialManager']/method[@name='SD_Disconnect' and count(parameter)=0]"
        [Register ("SD_Disconnect", "()I", "GetSD_DisconnectHandler:Cydevik.Sled.ISerialManagerInvoker, Cydevik.RFR900")]
        int SD_Disconnect ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISerialManager']/method[@name='SD_GetConnectState' and count(parameter)=0]"
        [Register ("SD_GetConnectState", "()I", "GetSD_GetConnectStateHandler:Cydevik.Sled.ISerialManagerInvoker, Cydevik.RFR900")]
        int SD_GetConnectState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISerialManager']/method[@name='SD_Wakeup' and count(parameter)=0]"
        [Register ("SD_Wakeup", "()I", "GetSD_WakeupHandler:Cydevik.Sled.ISerialManagerInvoker, Cydevik.RFR900")]
        int SD_Wakeup ();
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/ISledBarcodeController", "", "Cydevik.Sled.ISledBarcodeControllerInvoker")]
    public interface ISledBarcodeController : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_EnableAim' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("SB_EnableAim", "(Z)I", "GetSB_EnableAim_ZHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_EnableAim (bool p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_EnableBarcodeScanner' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("SB_EnableBarcodeScanner", "(Z)I", "GetSB_EnableBarcodeScanner_ZHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_EnableBarcodeScanner (bool p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_EnableBarcodeSound' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("SB_EnableBarcodeSound", "(Z)I", "GetSB_EnableBarcodeSound_ZHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_EnableBarcodeSound (bool p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_EnableIllumination' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("SB_EnableIllumination", "(Z)I", "GetSB_EnableIllumination_ZHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_EnableIllumination (bool p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_EnableIllumination' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='byte[]']]"
        [Register ("SB_EnableIllumination", "(Z[B)I", "GetSB_EnableIllumination_ZarrayBHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_EnableIllumination (bool p0, byte[] p1);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_GetBarcodePresetValue' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("SB_GetBarcodePresetValue", "(I)Ljava/lang/String;", "GetSB_GetBarcodePresetValue_IHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        string SB_GetBarcodePresetValue (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_GetBarcodeSoundState' and count(parameter)=0]"
        [Register ("SB_GetBarcodeSoundState", "()I", "GetSB_GetBarcodeSoundStateHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_GetBarcodeSoundState ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_GetBarcodeTriggerMode' and count(parameter)=0]"
        [Register ("SB_GetBarcodeTriggerMode", "()I", "GetSB_GetBarcodeTriggerModeHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_GetBarcodeTriggerMode ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_GetParamValue' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("SB_GetParamValue", "(I)I", "GetSB_GetParamValue_IHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_GetParamValue (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_GetRevision' and count(parameter)=0]"
        [Register ("SB_GetRevision", "()Ljava/lang/String;", "GetSB_GetRevisionHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        string SB_GetRevision ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_ResetBarcodeConfiguration' and count(parameter)=0]"
        [Register ("SB_ResetBarcodeConfiguration", "()I", "GetSB_ResetBarcodeConfigurationHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_ResetBarcodeConfiguration ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_SetBarcodePresetValue' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
        [Register ("SB_SetBarcodePresetValue", "(ILjava/lang/String;)I", "GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_SetBarcodePresetValue (int p0, string p1);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_SetBarcodeTriggerMode' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("SB_SetBarcodeTriggerMode", "(I)I", "GetSB_SetBarcodeTriggerMode_IHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_SetBarcodeTriggerMode (int p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_SetParamValue' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register ("SB_SetParamValue", "(II)I", "GetSB_SetParamValue_IIHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_SetParamValue (int p0, int p1);

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledBarcodeController']/method[@name='SB_StartScan' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register ("SB_StartScan", "(Z)I", "GetSB_StartScan_ZHandler:Cydevik.Sled.ISledBarcodeControllerInvoker, Cydevik.RFR900")]
        int SB_StartScan (bool p0);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledCommunicationManager']"
    [global::Android.Runtime.Register ("co/kr/cydevik/sled/ISledCommunicationManager", "", "Cydevik.Sled.ISledCommunicationManagerInvoker")]
    public interface ISledCommunicationManager : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledCommunicationManager']/method[@name='SD_Close' and count(parameter)=0]"
        [Register ("SD_Close", "()Z", "GetSD_CloseHandler:Cydevik.Sled.ISledCommunicationManagerInvoker, Cydevik.RFR900")]
        bool SD_Close ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledCommunicationManager']/method[@name='SD_Open' and count(parameter)=0]"
        [Register ("SD_Open", "()Z", "GetSD_OpenHandler:Cydevik.Sled.ISledCommunicationManagerInvoker, Cydevik.RFR900")]
        bool SD_Open ();

        // Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/interface[@name='ISledCommunicationManager']/method[@name='SD_Open' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("SD_Open", "(Ljava/lang/String;)Z", "GetSD_Open_Ljava_lang_String_Handler:Cydevik.Sled.ISledCommunicationManagerInvoker, Cydevik.RFR900")]
        bool SD_Open (string p0);
    }
}
