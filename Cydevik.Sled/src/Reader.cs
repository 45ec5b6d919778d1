/*
 * Binds the Java class co/kr/cydevik/sled/Reader into .NET, so managed code can call its barcode
 * methods through JNI and Java can call back into managed overrides. Each bound method is built
 * from three parts. A static connector (Get...Handler) lazily builds a delegate that JNI can call.
 * A static n_ callback turns the raw Java this pointer into the managed Reader peer and calls the
 * virtual method. The public override looks up and caches a JNI method ID, then invokes the Java
 * method. The class handle, method IDs and delegates are static, so all instances share them and
 * each is filled on first use; how each override dispatches depends on whether the runtime type is
 * exactly Reader or a managed subclass.
 */
namespace Cydevik.Sled
{
	using Android.Runtime;
	using Java.Interop;
	using System;
	
	   [global::Android.Runtime.Register ("co/kr/cydevik/sled/Reader", DoNotGenerateAcw=true)]
	    public partial class Reader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.ISerialManager {

    /// <summary>
    /// Cached JNI handle of the Java Reader class; it stays zero until class_ref is first read. The
    /// new modifier hides an inherited member of the same name, so this class resolves and keeps
    /// its own Java class.
    /// </summary>
    internal new static nint java_class_handle;
    /// <summary>
    /// On first access, FindClass looks the class up by its JNI name and stores the handle in
    /// java_class_handle through the ref argument, so later reads reuse it. Every method-ID lookup
    /// in this class is made against this handle.
    /// </summary>
    internal new static nint class_ref {
        get {
            return JNIEnv.FindClass ("co/kr/cydevik/sled/Reader", ref java_class_handle);
        }
    }

    /// <summary>
    /// The overrides use this as the class for nonvirtual calls, so a managed subclass still
    /// reaches the Java Reader implementation rather than its own override.
    /// </summary>
    protected override nint ThresholdClass {
        get { return class_ref; }
    }

    /// <summary>
    /// The overrides compare this with GetType(). When they are equal the object is a plain Reader
    /// and a normal virtual JNI call is enough; any other value means a managed subclass.
    /// </summary>
    protected override global::System.Type ThresholdType {
        get { return typeof (Reader); }
    }

    /// <summary>
    /// Each cb_/id_ pair caches one Java method: cb_ holds the delegate Java calls into, and id_
    /// holds the JNI method ID. The suffix spells out the JNI parameter list, so overloads with the
    /// same name get separate slots. For example, _IIILjava_lang_String_ stands for three int
    /// parameters followed by a String, and _Z for a single boolean.
    /// </summary>
    static Delegate cb_BC_SetBarcodeMultiScan_I;
    static IntPtr id_BC_SetBarcodeMultiScan_I;
    static Delegate cb_BC_SetBarcodeMultiScanNumber_I;
    static IntPtr id_BC_SetBarcodeMultiScanNumber_I;
    static Delegate cb_BC_SetBarcodeMultiScanType_I;
    static IntPtr id_BC_SetBarcodeMultiScanType_I;
    static Delegate cb_BC_SetBarcodeTriggerMode_I;
    static IntPtr id_BC_SetBarcodeTriggerMode_I;
    static Delegate cb_BC_SetTriggerState_Z;
    static IntPtr id_BC_SetTriggerState_Z;
    static Delegate cb_RF_BlockErase_IIILjava_lang_String_;
    static IntPtr id_RF_BlockErase_IIILjava_lang_String_;
    static Delegate cb_RF_BlockPermalock_IIILjava_lang_String_;
    static IntPtr id_RF_BlockPermalock_IIILjava_lang_String_;
    static Delegate cb_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_;
    static IntPtr id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_;
    static Delegate cb_RF_GetAccessTimeout;
    static IntPtr id_RF_GetAccessTimeout;
    static Delegate cb_RF_GetAvailableRegionAtThisDevice;
    static IntPtr id_RF_GetAvailableRegionAtThisDevice;
    static Delegate cb_RF_GetDutyCycle;
    static IntPtr id_RF_GetDutyCycle;
    static Delegate cb_RF_GetDwelltime;
    static IntPtr id_RF_GetDwelltime;
    static Delegate cb_RF_GetInventorySessionTarget;
    static IntPtr id_RF_GetInventorySessionTarget;
    static Delegate cb_RF_GetLibVersion;
    static IntPtr id_RF_GetLibVersion;
    static Delegate cb_RF_GetMaxSingulationControl;
    static IntPtr id_RF_GetMaxSingulationControl;
    static Delegate cb_RF_GetMinSingulationControl;
    static IntPtr id_RF_GetMinSingulationControl;
    static Delegate cb_RF_GetRFIDVersion;
    static IntPtr id_RF_GetRFIDVersion;
    static Delegate cb_RF_GetRFMode;
    static IntPtr id_RF_GetRFMode;
    static Delegate cb_RF_GetRadioPowerState;
    static IntPtr id_RF_GetRadioPowerState;
    static Delegate cb_RF_GetRegion;
    static IntPtr id_RF_GetRegion;
    static Delegate cb_RF_GetRssiTrackingState;
    static IntPtr id_RF_GetRssiTrackingState;
    static Delegate cb_RF_GetSelection;
    static IntPtr id_RF_GetSelection;
    static Delegate cb_RF_GetSelectionFlag;
    static IntPtr id_RF_GetSelectionFlag;
    static Delegate cb_RF_GetSession;
    static IntPtr id_RF_GetSession;
    static Delegate cb_RF_GetSingulationControl;
    static IntPtr id_RF_GetSingulationControl;
    static Delegate cb_RF_GetToggle;
    static IntPtr id_RF_GetToggle;
    static Delegate cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_RF_ModuleReboot;
    static IntPtr id_RF_ModuleReboot;
    static Delegate cb_RF_PerformInventory_ZZZ;
    static IntPtr id_RF_PerformInventory_ZZZ;
    static Delegate cb_RF_PerformInventoryForLocating_Ljava_lang_String_;
    static IntPtr id_RF_PerformInventoryForLocating_Ljava_lang_String_;
    static Delegate cb_RF_PerformInventoryWithLocating_ZZZ;
    static IntPtr id_RF_PerformInventoryWithLocating_ZZZ;
    static Delegate cb_RF_READ_IIILjava_lang_String_Z;
    static IntPtr id_RF_READ_IIILjava_lang_String_Z;
    static Delegate cb_RF_RemoveSelection;
    static IntPtr id_RF_RemoveSelection;
    static Delegate cb_RF_ResetConfigToFactoryDefaults;
    static IntPtr id_RF_ResetConfigToFactoryDefaults;
    static Delegate cb_RF_SetAccessTimeout_I;
    static IntPtr id_RF_SetAccessTimeout_I;
    static Delegate cb_RF_SetDutyCycle_I;
    static IntPtr id_RF_SetDutyCycle_I;
    static Delegate cb_RF_SetDwelltime_I;
    static IntPtr id_RF_SetDwelltime_I;
    static Delegate cb_RF_SetInventorySessionTarget_I;
    static IntPtr id_RF_SetInventorySessionTarget_I;
    static Delegate cb_RF_SetRFMode_I;
    static IntPtr id_RF_SetRFMode_I;
    static Delegate cb_RF_SetRadioPowerState_I;
    static IntPtr id_RF_SetRadioPowerState_I;
    static Delegate cb_RF_SetRegion_I;
    static IntPtr id_RF_SetRegion_I;
    static Delegate cb_RF_SetRssiTrackingState_I;
    static IntPtr id_RF_SetRssiTrackingState_I;
    static Delegate cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
    static IntPtr id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
    static Delegate cb_RF_SetSelectionFlag_I;
    static IntPtr id_RF_SetSelectionFlag_I;
    static Delegate cb_RF_SetSession_I;
    static IntPtr id_RF_SetSession_I;
    static Delegate cb_RF_SetSingulationControl_III;
    static IntPtr id_RF_SetSingulationControl_III;
    static Delegate cb_RF_SetToggle_I;
    static IntPtr id_RF_SetToggle_I;
    static Delegate cb_RF_StopInventory;
    static IntPtr id_RF_StopInventory;
    static Delegate cb_RF_UpdateRFIDFirmware_Ljava_lang_String_;
    static IntPtr id_RF_UpdateRFIDFirmware_Ljava_lang_String_;
    static Delegate cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
    static IntPtr id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
    static Delegate cb_SB_EnableAim_Z;
    static IntPtr id_SB_EnableAim_Z;
    static Delegate cb_SB_EnableBarcodeScanner_Z;
    static IntPtr id_SB_EnableBarcodeScanner_Z;
    static Delegate cb_SB_EnableBarcodeSound_Z;
    static IntPtr id_SB_EnableBarcodeSound_Z;
    static Delegate cb_SB_EnableIllumination_Z;
    static IntPtr id_SB_EnableIllumination_Z;
    static Delegate cb_SB_EnableIllumination_ZarrayB;
    static IntPtr id_SB_EnableIllumination_ZarrayB;
    static Delegate cb_SB_GetBarcodePresetValue_I;
    static IntPtr id_SB_GetBarcodePresetValue_I;
    static Delegate cb_SB_GetBarcodeSoundState;
    static IntPtr id_SB_GetBarcodeSoundState;
    static Delegate cb_SB_GetBarcodeTriggerMode;
    static IntPtr id_SB_GetBarcodeTriggerMode;
    static Delegate cb_SB_GetParamValue_I;
    static IntPtr id_SB_GetParamValue_I;
    static Delegate cb_SB_GetRevision;
    static IntPtr id_SB_GetRevision;
    static Delegate cb_SB_ResetBarcodeConfiguration;
    static IntPtr id_SB_ResetBarcodeConfiguration;
    static Delegate cb_SB_SetBarcodePresetValue_ILjava_lang_String_;
    static IntPtr id_SB_SetBarcodePresetValue_ILjava_lang_String_;
    static Delegate cb_SB_SetBarcodeTriggerMode_I;
    static IntPtr id_SB_SetBarcodeTriggerMode_I;
    static Delegate cb_SB_SetParamValue_II;
    static IntPtr id_SB_SetParamValue_II;
    static Delegate cb_SB_StartScan_Z;
    static IntPtr id_SB_StartScan_Z;
    static Delegate cb_SD_Close;
    static IntPtr id_SD_Close;
    static Delegate cb_SD_Connect;
    static IntPtr id_SD_Connect;
    static Delegate cb_SD_Disconnect;
    static IntPtr id_SD_Disconnect;
    static Delegate cb_SD_GetAutoSleepTimeout;
    static IntPtr id_SD_GetAutoSleepTimeout;
    static Delegate cb_SD_GetBTName;
    static IntPtr id_SD_GetBTName;
    static Delegate cb_SD_GetBTVersion;
    static IntPtr id_SD_GetBTVersion;
    static Delegate cb_SD_GetBatteryStatus;
    static IntPtr id_SD_GetBatteryStatus;
    static Delegate cb_SD_GetBootLoaderVersion;
    static IntPtr id_SD_GetBootLoaderVersion;
    static Delegate cb_SD_GetBuzzerLevel;
    static IntPtr id_SD_GetBuzzerLevel;
    static Delegate cb_SD_GetBuzzerState;
    static IntPtr id_SD_GetBuzzerState;
    static Delegate cb_SD_GetChargeState;
    static IntPtr id_SD_GetChargeState;
    static Delegate cb_SD_GetConnectState;
    static IntPtr id_SD_GetConnectState;
    static Delegate cb_SD_GetModeKeyEnableState;
    static IntPtr id_SD_GetModeKeyEnableState;
    static Delegate cb_SD_GetSerialNumber;
    static IntPtr id_SD_GetSerialNumber;
    static Delegate cb_SD_GetTriggerKeyEnableState;
    static IntPtr id_SD_GetTriggerKeyEnableState;
    static Delegate cb_SD_GetTriggerMode;
    static IntPtr id_SD_GetTriggerMode;
    static Delegate cb_SD_GetVersion;
    static IntPtr id_SD_GetVersion;
    static Delegate cb_SD_Open;
    static IntPtr id_SD_Open;
    static Delegate cb_SD_Open_Ljava_lang_String_;
    static IntPtr id_SD_Open_Ljava_lang_String_;
    static Delegate cb_SD_ResetConfiguration;
    static IntPtr id_SD_ResetConfiguration;
    static Delegate cb_SD_SetAutoSleepTimeout_I;
    static IntPtr id_SD_SetAutoSleepTimeout_I;
    static Delegate cb_SD_SetBTName_Ljava_lang_String_;
    static IntPtr id_SD_SetBTName_Ljava_lang_String_;
    static Delegate cb_SD_SetBuzzerEnable_I;
    static IntPtr id_SD_SetBuzzerEnable_I;
    static Delegate cb_SD_SetBuzzerLevel_I;
    static IntPtr id_SD_SetBuzzerLevel_I;
    static Delegate cb_SD_SetModeKeyEnable_I;
    static IntPtr id_SD_SetModeKeyEnable_I;
    static Delegate cb_SD_SetTriggerKeyEnable_I;
    static IntPtr id_SD_SetTriggerKeyEnable_I;
    static Delegate cb_SD_SetTriggerMode_I;
    static IntPtr id_SD_SetTriggerMode_I;
    static Delegate cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
    static IntPtr id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
    static Delegate cb_SD_UpdateSLEDFirmware_Ljava_lang_String_;
    static IntPtr id_SD_UpdateSLEDFirmware_Ljava_lang_String_;
    static Delegate cb_SD_Wakeup;
    static IntPtr id_SD_Wakeup;
    static IntPtr id_getReader_Landroid_content_Context_Landroid_os_Handler_;

    
    /// <summary>
    /// The runtime calls this to wrap an existing Java object in a managed peer instead of creating
    /// a new Java object. transfer says whether this wrapper takes ownership of javaReference or
    /// leaves it with the caller.
    /// </summary>
    protected Reader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
    
    
    /// <summary>
    /// Delegate and method ID for BC_GetBarcodeKeyFormat. Both start as null or zero; the handler
    /// and the override below fill them lazily.
    /// </summary>
    static Delegate cb_BC_GetBarcodeKeyFormat;
    static IntPtr id_BC_GetBarcodeKeyFormat;
#pragma warning disable 0169
    /// <summary>
    /// This is the connector named in the Register attribute below. It builds the native-callable
    /// delegate once and returns the same instance after that. Because the delegate is held in a
    /// static field, it stays referenced and the garbage collector does not reclaim it while Java
    /// can still call it.
    /// </summary>
    static Delegate GetBC_GetBarcodeKeyFormatHandler ()
    {
        if (cb_BC_GetBarcodeKeyFormat == null)
            cb_BC_GetBarcodeKeyFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeKeyFormat);
        return cb_BC_GetBarcodeKeyFormat;
    }

    /// <summary>
    /// Runs when Java invokes this method on an object that has a managed peer. GetObject with
    /// DoNotTransfer finds or makes the peer without taking ownership of native__this, which
    /// belongs to the JNI call. The call then goes through the virtual method, so a managed
    /// subclass override runs.
    /// </summary>
    static int n_BC_GetBarcodeKeyFormat (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeKeyFormat ();
    }
#pragma warning restore 0169

    /// <summary>
    /// The attribute maps this override to the Java method name, its JNI signature ()I (no
    /// arguments, returns int) and the connector that supplies the callback.
    /// </summary>
    [Register ("BC_GetBarcodeKeyFormat", "()I", "GetBC_GetBarcodeKeyFormatHandler")]
    public override int BC_GetBarcodeKeyFormat ()
    {
        // A method ID stays valid while its class is loaded. The first call pays for the lookup,
        // and later calls reuse id_BC_GetBarcodeKeyFormat.
        if (id_BC_GetBarcodeKeyFormat == IntPtr.Zero)
            id_BC_GetBarcodeKeyFormat = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeKeyFormat", "()I");

        // For an exact Reader, a virtual call reaches the Java implementation directly.
        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeKeyFormat);
        // For a managed subclass, a virtual call could dispatch back to the subclass's Java
        // counterpart, whose callback runs the managed override again and loops. A nonvirtual call
        // on ThresholdClass pins the Java Reader method instead. This path looks up the method ID
        // on every call rather than using the cached field.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeKeyFormat", "()I"));
    }

    /// <summary>
    /// Same cache pair as above, here for BC_GetBarcodeMultiScanNumber.
    /// </summary>
    static Delegate cb_BC_GetBarcodeMultiScanNumber;
    static IntPtr id_BC_GetBarcodeMultiScanNumber;
#pragma warning disable 0169
    /// <summary>
    /// Uses the same lazy pattern as the key-format connector. The Func&lt;IntPtr, IntPtr, int&gt;
    /// shape is the JNI environment, the Java this and the int result.
    /// </summary>
    static Delegate GetBC_GetBarcodeMultiScanNumberHandler ()
    {
        if (cb_BC_GetBarcodeMultiScanNumber == null)
            cb_BC_GetBarcodeMultiScanNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanNumber);
        return cb_BC_GetBarcodeMultiScanNumber;
    }

    /// <summary>
    /// The int returned by the managed override goes back to Java unchanged.
    /// </summary>
    static int n_BC_GetBarcodeMultiScanNumber (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeMultiScanNumber ();
    }
#pragma warning restore 0169

    [Register ("BC_GetBarcodeMultiScanNumber", "()I", "GetBC_GetBarcodeMultiScanNumberHandler")]
    public override int BC_GetBarcodeMultiScanNumber ()
    {
        if (id_BC_GetBarcodeMultiScanNumber == IntPtr.Zero)
            id_BC_GetBarcodeMultiScanNumber = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanNumber", "()I");

        // Example: a peer whose runtime type is Reader gives GetType() == typeof(Reader), so
        // CallIntMethod runs on the cached ID. An instance of a class derived from Reader takes
        // the nonvirtual call on the next line.
        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanNumber);
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanNumber", "()I"));
    }

    static Delegate cb_BC_GetBarcodeMultiScanState;
    static IntPtr id_BC_GetBarcodeMultiScanState;
#pragma warning disable 0169
    /// <summary>
    /// The delegate is created only when this connector is first asked for it, not when the class
    /// loads.
    /// </summary>
    static Delegate GetBC_GetBarcodeMultiScanStateHandler ()
    {
        if (cb_BC_GetBarcodeMultiScanState == null)
            cb_BC_GetBarcodeMultiScanState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanState);
        return cb_BC_GetBarcodeMultiScanState;
    }

    /// <summary>
    /// The peer lookup comes before the call, so the override runs on the same managed object that
    /// Java holds a reference to.
    /// </summary>
    static int n_BC_GetBarcodeMultiScanState (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeMultiScanState ();
    }
#pragma warning restore 0169

    [Register ("BC_GetBarcodeMultiScanState", "()I", "GetBC_GetBarcodeMultiScanStateHandler")]
    public override int BC_GetBarcodeMultiScanState ()
    {
        // The ID check and the assignment are not locked. Two threads racing here both store an ID
        // for the same class and method.
        if (id_BC_GetBarcodeMultiScanState == IntPtr.Zero)
            id_BC_GetBarcodeMultiScanState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanState", "()I");

        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanState);
        // The result of the Java method is returned as the int this override gives back.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanState", "()I"));
    }

    static Delegate cb_BC_GetBarcodeMultiScanType;
    static IntPtr id_BC_GetBarcodeMultiScanType;
#pragma warning disable 0169
    /// <summary>
    /// Uses the same connector pattern. Only the method name and the cached fields differ from the
    /// ones above.
    /// </summary>
    static Delegate GetBC_GetBarcodeMultiScanTypeHandler ()
    {
        if (cb_BC_GetBarcodeMultiScanType == null)
            cb_BC_GetBarcodeMultiScanType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanType);
        return cb_BC_GetBarcodeMultiScanType;
    }

    static int n_BC_GetBarcodeMultiScanType (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeMultiScanType ();
    }
#pragma warning restore 0169

    [Register ("BC_GetBarcodeMultiScanType", "()I", "GetBC_GetBarcodeMultiScanTypeHandler")]
    public override int BC_GetBarcodeMultiScanType ()
    {
        if (id_BC_GetBarcodeMultiScanType == IntPtr.Zero)
            id_BC_GetBarcodeMultiScanType = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanType", "()I");

        // The exact-type test decides between the cached virtual call and the uncached nonvirtual
        // one below.
        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanType);
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanType", "()I"));
    }

    static Delegate cb_BC_GetBarcodeState;
    static IntPtr id_BC_GetBarcodeState;
#pragma warning disable 0169
    /// <summary>
    /// The handler for BC_GetBarcodeState returns the delegate stored in cb_BC_GetBarcodeState,
    /// creating it on first request.
    /// </summary>
    static Delegate GetBC_GetBarcodeStateHandler ()
    {
        if (cb_BC_GetBarcodeState == null)
            cb_BC_GetBarcodeState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeState);
        return cb_BC_GetBarcodeState;
    }

    /// <summary>
    /// Java passes only the environment and this pointer, because the method takes no arguments.
    /// </summary>
    static int n_BC_GetBarcodeState (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeState ();
    }
#pragma warning restore 0169

    [Register ("BC_GetBarcodeState", "()I", "GetBC_GetBarcodeStateHandler")]
    public override int BC_GetBarcodeState ()
    {
        if (id_BC_GetBarcodeState == IntPtr.Zero)
            id_BC_GetBarcodeState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeState", "()I");

        // When the object is exactly a Reader, the value returns straight from the virtual JNI
        // call.
        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeState);
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeState", "()I"));
    }

    static Delegate cb_BC_GetBarcodeTriggerMode;
    static IntPtr id_BC_GetBarcodeTriggerMode;
#pragma warning disable 0169
    /// <summary>
    /// Builds and caches the callback for BC_GetBarcodeTriggerMode in the same way.
    /// </summary>
    static Delegate GetBC_GetBarcodeTriggerModeHandler ()
    {
        if (cb_BC_GetBarcodeTriggerMode == null)
            cb_BC_GetBarcodeTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeTriggerMode);
        return cb_BC_GetBarcodeTriggerMode;
    }

    static int n_BC_GetBarcodeTriggerMode (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_GetBarcodeTriggerMode ();
    }
#pragma warning restore 0169

    /// <summary>
    /// The Register triple ties the Java method to this override and to the connector
    /// GetBC_GetBarcodeTriggerModeHandler.
    /// </summary>
    [Register ("BC_GetBarcodeTriggerMode", "()I", "GetBC_GetBarcodeTriggerModeHandler")]
    public override int BC_GetBarcodeTriggerMode ()
    {
        if (id_BC_GetBarcodeTriggerMode == IntPtr.Zero)
            id_BC_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeTriggerMode", "()I");

        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeTriggerMode);
        // The nonvirtual call passes ThresholdClass as the class whose implementation runs,
        // regardless of the object's managed subtype.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeTriggerMode", "()I"));
    }

    static Delegate cb_BC_PauseBarcode;
    static IntPtr id_BC_PauseBarcode;
#pragma warning disable 0169
    /// <summary>
    /// Connector for BC_PauseBarcode, filled on first request like the others.
    /// </summary>
    static Delegate GetBC_PauseBarcodeHandler ()
    {
        if (cb_BC_PauseBarcode == null)
            cb_BC_PauseBarcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_PauseBarcode);
        return cb_BC_PauseBarcode;
    }

    static int n_BC_PauseBarcode (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_PauseBarcode ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Returns whatever int the Java method returns; this binding gives the value no meaning of its
    /// own.
    /// </summary>
    [Register ("BC_PauseBarcode", "()I", "GetBC_PauseBarcodeHandler")]
    public override int BC_PauseBarcode ()
    {
        if (id_BC_PauseBarcode == IntPtr.Zero)
            id_BC_PauseBarcode = JNIEnv.GetMethodID (class_ref, "BC_PauseBarcode", "()I");

        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_PauseBarcode);
        // Subclasses reach the Java pause through this nonvirtual call, which keeps their override
        // from being re-entered.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_PauseBarcode", "()I"));
    }

    static Delegate cb_BC_ResumeBarcode;
    static IntPtr id_BC_ResumeBarcode;
#pragma warning disable 0169
    /// <summary>
    /// Connector for the no-argument BC_ResumeBarcode. The listener overload has its own connector
    /// further down.
    /// </summary>
    static Delegate GetBC_ResumeBarcodeHandler ()
    {
        if (cb_BC_ResumeBarcode == null)
            cb_BC_ResumeBarcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_ResumeBarcode);
        return cb_BC_ResumeBarcode;
    }

    static int n_BC_ResumeBarcode (IntPtr jnienv, IntPtr native__this)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_ResumeBarcode ();
    }
#pragma warning restore 0169

    [Register ("BC_ResumeBarcode", "()I", "GetBC_ResumeBarcodeHandler")]
    public override int BC_ResumeBarcode ()
    {
        if (id_BC_ResumeBarcode == IntPtr.Zero)
            id_BC_ResumeBarcode = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "()I");

        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_ResumeBarcode);
        // A fresh method-ID lookup happens here on every subclass call.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_ResumeBarcode", "()I"));
    }

    /// <summary>
    /// This is a separate ID and delegate from the other BC_ResumeBarcode overload. The two share a
    /// Java name, so only the signature "(Lco/kr/cydevik/sled/BCResumeListener;)V" tells them
    /// apart.
    /// </summary>
    static Delegate cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
    static IntPtr id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
#pragma warning disable 0169
    /// <summary>
    /// The delegate is an Action because this Java overload returns void. The third IntPtr is the
    /// listener reference.
    /// </summary>
    static Delegate GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler ()
    {
        if (cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ == null)
            cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_);
        return cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
    }

    static void n_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        // The listener arrives as a raw JNI reference. GetObject wraps it as IBCResumeListener
        // without taking ownership, as with __this.
        global::Cydevik.Sled.IBCResumeListener p0 = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.IBCResumeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
        __this.BC_ResumeBarcode (p0);
    }
#pragma warning restore 0169

    /// <summary>
    /// Signature (Lco/kr/cydevik/sled/BCResumeListener;)V: one listener object and no return value.
    /// </summary>
    [Register ("BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V", "GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler")]
    public override unsafe void BC_ResumeBarcode (global::Cydevik.Sled.IBCResumeListener p0)
    {
        if (id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ == IntPtr.Zero)
            id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V");

        // The argument goes in a one-element JValue array on the stack, which is why the method is
        // marked unsafe. The array lives until this method returns, which covers both JNI calls
        // below because they return only when the Java method has finished.
        JValue* __args = stackalloc JValue [1];
        // The JValue built from the listener carries its Java reference into the call.
        __args [0] = new JValue (p0);
        if (GetType () == ThresholdType) {
            // Uses the ID cached in the listener-overload field, never the one for the no-argument
            // overload.
            JNIEnv.CallVoidMethod (Handle, id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_, __args);
            // The early return keeps the nonvirtual call below from also running for an exact
            // Reader.
            return;
        }
        // The same stack array is passed on the subclass path, so both paths send the identical
        // argument.
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V"), __args);
    }

    /// <summary>
    /// Cache pair for BC_SetBarcodeKeyFormat; the suffix _I marks its single int parameter.
    /// </summary>
    static Delegate cb_BC_SetBarcodeKeyFormat_I;
    static IntPtr id_BC_SetBarcodeKeyFormat_I;
#pragma warning disable 0169
    /// <summary>
    /// The shape Func&lt;IntPtr, IntPtr, int, int&gt; stands for the environment, the Java this,
    /// the int argument and the int result.
    /// </summary>
    static Delegate GetBC_SetBarcodeKeyFormat_IHandler ()
    {
        if (cb_BC_SetBarcodeKeyFormat_I == null)
            cb_BC_SetBarcodeKeyFormat_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeKeyFormat_I);
        return cb_BC_SetBarcodeKeyFormat_I;
    }

    /// <summary>
    /// p0 is a primitive int and is passed straight on, with no peer lookup like the listener
    /// needs.
    /// </summary>
    static int n_BC_SetBarcodeKeyFormat_I (IntPtr jnienv, IntPtr native__this, int p0)
    {
        global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        return __this.BC_SetBarcodeKeyFormat (p0);
    }
#pragma warning restore 0169

    /// <summary>
    /// Signature (I)I: takes one int and returns an int.
    /// </summary>
    [Register ("BC_SetBarcodeKeyFormat", "(I)I", "GetBC_SetBarcodeKeyFormat_IHandler")]
    public override unsafe int BC_SetBarcodeKeyFormat (int p0)
    {
        if (id_BC_SetBarcodeKeyFormat_I == IntPtr.Zero)
            id_BC_SetBarcodeKeyFormat_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeKeyFormat", "(I)I");

        // Uses the same one-slot stack array as the listener overload, here holding the int
        // argument.
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (p0);
        if (GetType () == ThresholdType)
            return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeKeyFormat_I, __args);
        // The subclass path passes the same argument array to the Java Reader implementation and
        // returns its int.
        return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeKeyFormat", "(I)I"), __args);
    }
    }
}
