/*
 * Makes the abstract AbstractReader callable on a concrete Java object: each override forwards to
 * the Java method of the same name on Handle through JNI and converts the result. Every method
 * follows one path: on first use it looks up its jmethodID against the class_ref shared with
 * AbstractReader and keeps it in a static field, packs arguments into a stack-allocated JValue
 * array in declaration order, calls CallIntMethod, CallBooleanMethod, CallObjectMethod or
 * CallVoidMethod, and releases any Java strings or arrays it created. Strings and byte arrays are
 * the only arguments given a temporary Java copy; bound objects go over by their existing handle.
 */
using Android.Runtime;
using System;

namespace Cydevik.Sled
{
    /// <summary>
    /// Registered under the same Java name as AbstractReader with DoNotGenerateAcw, so no separate
    /// Java wrapper class is produced; the type only wraps instances of that Java class.
    /// </summary>
    [Register("co/kr/cydevik/sled/AbstractReader", DoNotGenerateAcw = true)]
    internal class AbstractReaderInvoker : AbstractReader
    {
        /// <summary>
        /// One cache slot per Java overload, each zero until its method's first call and then
        /// holding the ID from GetMethodID; suffixes spell the parameters so overloads stay apart,
        /// e.g. _Z boolean, _I int, _III three ints, Ljava_lang_String_ String, arrayB byte[], and
        /// no suffix for none.
        /// </summary>
        static IntPtr id_BC_GetBarcodeKeyFormat;
        static IntPtr id_BC_GetBarcodeMultiScanNumber;
        static IntPtr id_BC_GetBarcodeMultiScanState;
        static IntPtr id_BC_GetBarcodeMultiScanType;
        static IntPtr id_BC_GetBarcodeState;
        static IntPtr id_BC_GetBarcodeTriggerMode;
        static IntPtr id_BC_PauseBarcode;
        static IntPtr id_BC_ResumeBarcode;
        /// <summary>
        /// Separate from id_BC_ResumeBarcode because GetMethodID resolves name and descriptor
        /// together and the two Java overloads share a name.
        /// </summary>
        static IntPtr id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
        static IntPtr id_BC_SetBarcodeKeyFormat_I;
        static IntPtr id_BC_SetBarcodeMultiScan_I;
        static IntPtr id_BC_SetBarcodeMultiScanNumber_I;
        static IntPtr id_BC_SetBarcodeMultiScanType_I;
        static IntPtr id_BC_SetBarcodeTriggerMode_I;
        static IntPtr id_BC_SetTriggerState_Z;
        static IntPtr id_RF_BlockErase_IIILjava_lang_String_;
        static IntPtr id_RF_BlockPermalock_IIILjava_lang_String_;
        static IntPtr id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_;
        static IntPtr id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_READ_IIILjava_lang_String_Z;
        static IntPtr id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
        static IntPtr id_RF_GetAccessTimeout;
        static IntPtr id_RF_GetAvailableRegionAtThisDevice;
        static IntPtr id_RF_GetDutyCycle;
        static IntPtr id_RF_GetDwelltime;
        static IntPtr id_RF_GetInventorySessionTarget;
        static IntPtr id_RF_GetLibVersion;
        static IntPtr id_RF_GetMaxSingulationControl;
        static IntPtr id_RF_GetMinSingulationControl;
        static IntPtr id_RF_GetRFIDVersion;
        static IntPtr id_RF_GetRFMode;
        static IntPtr id_RF_GetRadioPowerState;
        static IntPtr id_RF_GetRegion;
        static IntPtr id_RF_GetRssiTrackingState;
        static IntPtr id_RF_GetSelection;
        static IntPtr id_RF_GetSelectionFlag;
        static IntPtr id_RF_GetSession;
        static IntPtr id_RF_GetSingulationControl;
        static IntPtr id_RF_GetToggle;
        static IntPtr id_RF_ModuleReboot;
        static IntPtr id_RF_RemoveSelection;
        static IntPtr id_RF_ResetConfigToFactoryDefaults;
        static IntPtr id_RF_SetAccessTimeout_I;
        static IntPtr id_RF_SetDutyCycle_I;
        static IntPtr id_RF_SetDwelltime_I;
        static IntPtr id_RF_SetInventorySessionTarget_I;
        static IntPtr id_RF_SetRFMode_I;
        static IntPtr id_RF_SetRadioPowerState_I;
        static IntPtr id_RF_SetRegion_I;
        static IntPtr id_RF_SetRssiTrackingState_I;
        /// <summary>
        /// Slot for the setter whose argument is a bound object; its name carries the object's Java
        /// type in place of a primitive code.
        /// </summary>
        static IntPtr id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
        static IntPtr id_RF_SetSelectionFlag_I;
        static IntPtr id_RF_SetSession_I;
        static IntPtr id_RF_SetSingulationControl_III;
        static IntPtr id_RF_SetToggle_I;
        static IntPtr id_RF_UpdateRFIDFirmware_Ljava_lang_String_;
        static IntPtr id_RF_PerformInventory_ZZZ;
        static IntPtr id_RF_PerformInventoryForLocating_Ljava_lang_String_;
        static IntPtr id_RF_PerformInventoryWithLocating_ZZZ;
        static IntPtr id_RF_StopInventory;
        static IntPtr id_SB_EnableAim_Z;
        static IntPtr id_SB_EnableBarcodeScanner_Z;
        static IntPtr id_SB_EnableBarcodeSound_Z;
        static IntPtr id_SB_EnableIllumination_Z;
        static IntPtr id_SB_EnableIllumination_ZarrayB;
        static IntPtr id_SB_GetBarcodePresetValue_I;
        static IntPtr id_SB_GetBarcodeSoundState;
        static IntPtr id_SB_GetBarcodeTriggerMode;
        static IntPtr id_SB_GetParamValue_I;
        static IntPtr id_SB_GetRevision;
        static IntPtr id_SB_ResetBarcodeConfiguration;
        static IntPtr id_SB_SetBarcodePresetValue_ILjava_lang_String_;
        static IntPtr id_SB_SetBarcodeTriggerMode_I;
        static IntPtr id_SB_SetParamValue_II;
        static IntPtr id_SB_StartScan_Z;
        static IntPtr id_SD_Close;
        static IntPtr id_SD_Open;
        /// <summary>
        /// SD_Open has two overloads, so the String version gets this slot while the parameterless
        /// one uses id_SD_Open.
        /// </summary>
        static IntPtr id_SD_Open_Ljava_lang_String_;
        static IntPtr id_SD_GetAutoSleepTimeout;
        static IntPtr id_SD_GetBTName;
        static IntPtr id_SD_GetBTVersion;
        static IntPtr id_SD_GetBatteryStatus;
        static IntPtr id_SD_GetBootLoaderVersion;
        static IntPtr id_SD_GetBuzzerLevel;
        static IntPtr id_SD_GetBuzzerState;
        static IntPtr id_SD_GetChargeState;
        static IntPtr id_SD_GetModeKeyEnableState;
        static IntPtr id_SD_GetSerialNumber;
        static IntPtr id_SD_GetTriggerKeyEnableState;
        static IntPtr id_SD_GetTriggerMode;
        static IntPtr id_SD_GetVersion;
        static IntPtr id_SD_ResetConfiguration;
        static IntPtr id_SD_SetAutoSleepTimeout_I;
        static IntPtr id_SD_SetBTName_Ljava_lang_String_;
        static IntPtr id_SD_SetBuzzerEnable_I;
        static IntPtr id_SD_SetBuzzerLevel_I;
        static IntPtr id_SD_SetModeKeyEnable_I;
        static IntPtr id_SD_SetTriggerKeyEnable_I;
        static IntPtr id_SD_SetTriggerMode_I;
        static IntPtr id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
        static IntPtr id_SD_UpdateSLEDFirmware_Ljava_lang_String_;

        /// <summary>
        /// Hands the handle and its ownership straight to AbstractReader; as the only constructor,
        /// it means the invoker never creates a Java object.
        /// </summary>
        public AbstractReaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        /// <summary>
        /// Only ThresholdType is overridden; ThresholdClass is inherited, so the Java class stays
        /// AbstractReader's while the managed type reported is the invoker.
        /// </summary>
        protected override Type ThresholdType {
            get { return typeof (AbstractReaderInvoker); }
        }

        /// <summary>
        /// Each Register entry names the Java method, its JNI descriptor and a handler name; "()I"
        /// means no parameters and an int result, matching the CallIntMethod below.
        /// </summary>
        [Register ("BC_GetBarcodeKeyFormat", "()I", "GetBC_GetBarcodeKeyFormatHandler")]
        public unsafe override int BC_GetBarcodeKeyFormat ()
        {
            // The lookup runs only while the slot is still zero; from the second call on the
            // cached ID is reused and GetMethodID is skipped.
            if (id_BC_GetBarcodeKeyFormat == IntPtr.Zero)
                id_BC_GetBarcodeKeyFormat = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeKeyFormat", "()I");
            // CallIntMethod is a virtual JNI call on the object behind Handle, so the Java
            // subclass the object belongs to supplies the implementation.
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeKeyFormat);
        }

        /// <summary>
        /// Same shape as BC_GetBarcodeKeyFormat: a parameterless int getter with its own cache
        /// slot.
        /// </summary>
        [Register ("BC_GetBarcodeMultiScanNumber", "()I", "GetBC_GetBarcodeMultiScanNumberHandler")]
        public unsafe override int BC_GetBarcodeMultiScanNumber ()
        {
            // The descriptor string must match the Java declaration exactly, otherwise the lookup
            // fails on the first call rather than at load time.
            if (id_BC_GetBarcodeMultiScanNumber == IntPtr.Zero)
                id_BC_GetBarcodeMultiScanNumber = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanNumber", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeMultiScanNumber);
        }

        /// <summary>
        /// Parameterless int getter; no argument array is built, so CallIntMethod is given only the
        /// handle and the ID.
        /// </summary>
        [Register ("BC_GetBarcodeMultiScanState", "()I", "GetBC_GetBarcodeMultiScanStateHandler")]
        public unsafe override int BC_GetBarcodeMultiScanState ()
        {
            if (id_BC_GetBarcodeMultiScanState == IntPtr.Zero)
                id_BC_GetBarcodeMultiScanState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeMultiScanState);
        }

        /// <summary>
        /// Another "()I" getter; its value is returned to the caller unchanged.
        /// </summary>
        [Register ("BC_GetBarcodeMultiScanType", "()I", "GetBC_GetBarcodeMultiScanTypeHandler")]
        public unsafe override int BC_GetBarcodeMultiScanType ()
        {
            if (id_BC_GetBarcodeMultiScanType == IntPtr.Zero)
                id_BC_GetBarcodeMultiScanType = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanType", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeMultiScanType);
        }

        /// <summary>
        /// Reads one int from the Java object; nothing is cached except the method ID.
        /// </summary>
        [Register ("BC_GetBarcodeState", "()I", "GetBC_GetBarcodeStateHandler")]
        public unsafe override int BC_GetBarcodeState ()
        {
            if (id_BC_GetBarcodeState == IntPtr.Zero)
                id_BC_GetBarcodeState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeState);
        }

        /// <summary>
        /// Same lookup and call pattern as the other BC_ getters, with the int result passed
        /// straight through.
        /// </summary>
        [Register ("BC_GetBarcodeTriggerMode", "()I", "GetBC_GetBarcodeTriggerModeHandler")]
        public unsafe override int BC_GetBarcodeTriggerMode ()
        {
            if (id_BC_GetBarcodeTriggerMode == IntPtr.Zero)
                id_BC_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeTriggerMode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_GetBarcodeTriggerMode);
        }

        /// <summary>
        /// Takes no arguments, so no JValue array is built and the CallIntMethod overload without
        /// an argument pointer is used.
        /// </summary>
        [Register ("BC_PauseBarcode", "()I", "GetBC_PauseBarcodeHandler")]
        public unsafe override int BC_PauseBarcode ()
        {
            if (id_BC_PauseBarcode == IntPtr.Zero)
                id_BC_PauseBarcode = JNIEnv.GetMethodID (class_ref, "BC_PauseBarcode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_PauseBarcode);
        }

        /// <summary>
        /// Parameterless overload; it caches into id_BC_ResumeBarcode, separate from the listener
        /// overload that follows.
        /// </summary>
        [Register ("BC_ResumeBarcode", "()I", "GetBC_ResumeBarcodeHandler")]
        public unsafe override int BC_ResumeBarcode ()
        {
            if (id_BC_ResumeBarcode == IntPtr.Zero)
                id_BC_ResumeBarcode = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_BC_ResumeBarcode);
        }

        /// <summary>
        /// The descriptor here ends in V after one object parameter, meaning a void result, hence
        /// CallVoidMethod and no return value.
        /// </summary>
        [Register ("BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V", "GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler")]
        public unsafe override void BC_ResumeBarcode (global::Cydevik.Sled.IBCResumeListener p0)
        {
            if (id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ == IntPtr.Zero)
                id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V");
            // The listener goes over as the Java handle behind the managed object; no new Java
            // object is created, so there is no try/finally to delete a local reference.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            // The stackalloc block lives only for this call, which is enough because JNI reads the
            // arguments during CallVoidMethod.
            JNIEnv.CallVoidMethod  (Handle, id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_, __args);
        }

        /// <summary>
        /// "(I)I": one int in and one int out; p0 fills slot 0 of a one-element JValue array.
        /// </summary>
        [Register ("BC_SetBarcodeKeyFormat", "(I)I", "GetBC_SetBarcodeKeyFormat_IHandler")]
        public unsafe override int BC_SetBarcodeKeyFormat (int p0)
        {
            if (id_BC_SetBarcodeKeyFormat_I == IntPtr.Zero)
                id_BC_SetBarcodeKeyFormat_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeKeyFormat", "(I)I");
            // stackalloc places the argument block on the stack, so nothing has to be freed once
            // the method returns.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetBarcodeKeyFormat_I, __args);
        }

        /// <summary>
        /// Same one-int pattern; the argument is converted with new JValue(int) before the call.
        /// </summary>
        [Register ("BC_SetBarcodeMultiScan", "(I)I", "GetBC_SetBarcodeMultiScan_IHandler")]
        public unsafe override int BC_SetBarcodeMultiScan (int p0)
        {
            if (id_BC_SetBarcodeMultiScan_I == IntPtr.Zero)
                id_BC_SetBarcodeMultiScan_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScan", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetBarcodeMultiScan_I, __args);
        }

        /// <summary>
        /// One int argument, one int result; the cached slot name ends in _I for that single int.
        /// </summary>
        [Register ("BC_SetBarcodeMultiScanNumber", "(I)I", "GetBC_SetBarcodeMultiScanNumber_IHandler")]
        public unsafe override int BC_SetBarcodeMultiScanNumber (int p0)
        {
            if (id_BC_SetBarcodeMultiScanNumber_I == IntPtr.Zero)
                id_BC_SetBarcodeMultiScanNumber_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScanNumber", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetBarcodeMultiScanNumber_I, __args);
        }

        /// <summary>
        /// Identical shape to the other int setters; only the method name, descriptor key and slot
        /// differ.
        /// </summary>
        [Register ("BC_SetBarcodeMultiScanType", "(I)I", "GetBC_SetBarcodeMultiScanType_IHandler")]
        public unsafe override int BC_SetBarcodeMultiScanType (int p0)
        {
            if (id_BC_SetBarcodeMultiScanType_I == IntPtr.Zero)
                id_BC_SetBarcodeMultiScanType_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScanType", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetBarcodeMultiScanType_I, __args);
        }

        /// <summary>
        /// The int setter for BC_SetBarcodeTriggerMode, with the same one-slot argument array.
        /// </summary>
        [Register ("BC_SetBarcodeTriggerMode", "(I)I", "GetBC_SetBarcodeTriggerMode_IHandler")]
        public unsafe override int BC_SetBarcodeTriggerMode (int p0)
        {
            if (id_BC_SetBarcodeTriggerMode_I == IntPtr.Zero)
                id_BC_SetBarcodeTriggerMode_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeTriggerMode", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetBarcodeTriggerMode_I, __args);
        }

        /// <summary>
        /// "(Z)I": the bool is wrapped as a JNI boolean in slot 0, and an int comes back.
        /// </summary>
        [Register ("BC_SetTriggerState", "(Z)I", "GetBC_SetTriggerState_ZHandler")]
        public unsafe override int BC_SetTriggerState (bool p0)
        {
            if (id_BC_SetTriggerState_Z == IntPtr.Zero)
                id_BC_SetTriggerState_Z = JNIEnv.GetMethodID (class_ref, "BC_SetTriggerState", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_BC_SetTriggerState_Z, __args);
        }

        /// <summary>
        /// "(IIILjava/lang/String;)I": three ints then a String; slots 0 to 3 follow that order,
        /// and only p3 needs conversion to a Java string.
        /// </summary>
        [Register ("RF_BlockErase", "(IIILjava/lang/String;)I", "GetRF_BlockErase_IIILjava_lang_String_Handler")]
        public unsafe override int RF_BlockErase (int p0, int p1, int p2, string p3)
        {
            if (id_RF_BlockErase_IIILjava_lang_String_ == IntPtr.Zero)
                id_RF_BlockErase_IIILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_BlockErase", "(IIILjava/lang/String;)I");
            // NewString makes a Java String copy of p3 as a local reference; it is created before
            // try so the finally deletes exactly what was made.
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                __args [3] = new JValue (native_p3);
                // The result is computed inside try, so the finally still runs after the value is
                // obtained and before it reaches the caller.
                return JNIEnv.CallIntMethod  (Handle, id_RF_BlockErase_IIILjava_lang_String_, __args);
            } finally {
                // Deleting the local reference frees its slot in the JNI local reference table;
                // otherwise each call would leave a live reference until the thread's local frame
                // is popped.
                JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Same argument layout as RF_BlockErase: three ints and one converted string in four
        /// slots.
        /// </summary>
        [Register ("RF_BlockPermalock", "(IIILjava/lang/String;)I", "GetRF_BlockPermalock_IIILjava_lang_String_Handler")]
        public unsafe override int RF_BlockPermalock (int p0, int p1, int p2, string p3)
        {
            if (id_RF_BlockPermalock_IIILjava_lang_String_ == IntPtr.Zero)
                id_RF_BlockPermalock_IIILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_BlockPermalock", "(IIILjava/lang/String;)I");
            // The string is the only argument that needs a Java object, so it alone gets a local
            // reference to release.
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                __args [3] = new JValue (native_p3);
                return JNIEnv.CallIntMethod  (Handle, id_RF_BlockPermalock_IIILjava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// "(IILjava/lang/String;Ljava/lang/String;)I": slots 0 and 1 take the ints, slots 2 and 3
        /// the two converted strings.
        /// </summary>
        [Register ("RF_BlockWrite", "(IILjava/lang/String;Ljava/lang/String;)I", "GetRF_BlockWrite_IILjava_lang_String_Ljava_lang_String_Handler")]
        public unsafe override int RF_BlockWrite (int p0, int p1, string p2, string p3)
        {
            if (id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_BlockWrite", "(IILjava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p2 = JNIEnv.NewString (p2);
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (native_p2);
                __args [3] = new JValue (native_p3);
                return JNIEnv.CallIntMethod  (Handle, id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_, __args);
            } finally {
                // Both references are deleted in the finally; each was created by this call and is
                // owned by it.
                JNIEnv.DeleteLocalRef (native_p2);
                JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Two strings then a bool: slots 0 and 1 hold native_p0 and native_p1, slot 2 holds p2
        /// unchanged.
        /// </summary>
        [Register ("RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_KILL (string p0, string p1, bool p2)
        {
            if (id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (p2);
                return JNIEnv.CallIntMethod  (Handle, id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Three strings and a bool make a four-slot array; all three string references are
        /// released together in the finally.
        /// </summary>
        [Register ("RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_LOCK (string p0, string p1, string p2, bool p3)
        {
            if (id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                __args [3] = new JValue (p3);
                return JNIEnv.CallIntMethod  (Handle, id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Five slots: ints in 0 to 2, the converted p3 in 3 and the bool p4 in 4, matching
        /// "(IIILjava/lang/String;Z)I".
        /// </summary>
        [Register ("RF_READ", "(IIILjava/lang/String;Z)I", "GetRF_READ_IIILjava_lang_String_ZHandler")]
        public unsafe override int RF_READ (int p0, int p1, int p2, string p3, bool p4)
        {
            if (id_RF_READ_IIILjava_lang_String_Z == IntPtr.Zero)
                id_RF_READ_IIILjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_READ", "(IIILjava/lang/String;Z)I");
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
                JValue* __args = stackalloc JValue [5];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                __args [3] = new JValue (native_p3);
                __args [4] = new JValue (p4);
                return JNIEnv.CallIntMethod  (Handle, id_RF_READ_IIILjava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Same layout as RF_BlockWrite plus a trailing boolean in slot 4, so the array grows to
        /// five.
        /// </summary>
        [Register ("RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_WRITE (int p0, int p1, string p2, string p3, bool p4)
        {
            if (id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p2 = JNIEnv.NewString (p2);
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
                JValue* __args = stackalloc JValue [5];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (native_p2);
                __args [3] = new JValue (native_p3);
                __args [4] = new JValue (p4);
                return JNIEnv.CallIntMethod  (Handle, id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p2);
                JNIEnv.DeleteLocalRef (native_p3);
            }
        }

        /// <summary>
        /// Same (String, String, boolean) shape as RF_KILL; only the method name and cache slot
        /// differ.
        /// </summary>
        [Register ("RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_WriteAccessPassword (string p0, string p1, bool p2)
        {
            if (id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (p2);
                return JNIEnv.CallIntMethod  (Handle, id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// A third method with the (String, String, boolean) layout; both strings are converted
        /// before try and deleted after the call.
        /// </summary>
        [Register ("RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_WriteKillPassword (string p0, string p1, bool p2)
        {
            if (id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (p2);
                return JNIEnv.CallIntMethod  (Handle, id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// Here the int comes first: slot 0 is p0, slots 1 and 2 the converted strings, slot 3 the
        /// bool.
        /// </summary>
        [Register ("RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler")]
        public unsafe override int RF_WriteTagID (int p0, string p1, string p2, bool p3)
        {
            if (id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
                id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I");
            IntPtr native_p1 = JNIEnv.NewString (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                __args [3] = new JValue (p3);
                return JNIEnv.CallIntMethod  (Handle, id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }
        }

        /// <summary>
        /// Parameterless int getter on the RF_ side, cached in id_RF_GetAccessTimeout.
        /// </summary>
        [Register ("RF_GetAccessTimeout", "()I", "GetRF_GetAccessTimeoutHandler")]
        public unsafe override int RF_GetAccessTimeout ()
        {
            if (id_RF_GetAccessTimeout == IntPtr.Zero)
                id_RF_GetAccessTimeout = JNIEnv.GetMethodID (class_ref, "RF_GetAccessTimeout", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetAccessTimeout);
        }

        /// <summary>
        /// "()Ljava/lang/String;": the result is a Java object, so CallObjectMethod returns a local
        /// reference rather than a plain value.
        /// </summary>
        [Register ("RF_GetAvailableRegionAtThisDevice", "()Ljava/lang/String;", "GetRF_GetAvailableRegionAtThisDeviceHandler")]
        public unsafe override string RF_GetAvailableRegionAtThisDevice ()
        {
            if (id_RF_GetAvailableRegionAtThisDevice == IntPtr.Zero)
                id_RF_GetAvailableRegionAtThisDevice = JNIEnv.GetMethodID (class_ref, "RF_GetAvailableRegionAtThisDevice", "()Ljava/lang/String;");
            // GetString copies the Java string into a managed string, and TransferLocalRef hands
            // it ownership of the local reference so it is released there rather than here.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_RF_GetAvailableRegionAtThisDevice), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Int getter with no arguments; the value is passed back as it comes from Java.
        /// </summary>
        [Register ("RF_GetDutyCycle", "()I", "GetRF_GetDutyCycleHandler")]
        public unsafe override int RF_GetDutyCycle ()
        {
            if (id_RF_GetDutyCycle == IntPtr.Zero)
                id_RF_GetDutyCycle = JNIEnv.GetMethodID (class_ref, "RF_GetDutyCycle", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetDutyCycle);
        }

        /// <summary>
        /// Same "()I" lookup and call; the cache slot is filled on the first call.
        /// </summary>
        [Register ("RF_GetDwelltime", "()I", "GetRF_GetDwelltimeHandler")]
        public unsafe override int RF_GetDwelltime ()
        {
            if (id_RF_GetDwelltime == IntPtr.Zero)
                id_RF_GetDwelltime = JNIEnv.GetMethodID (class_ref, "RF_GetDwelltime", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetDwelltime);
        }

        /// <summary>
        /// Another parameterless getter following the int pattern.
        /// </summary>
        [Register ("RF_GetInventorySessionTarget", "()I", "GetRF_GetInventorySessionTargetHandler")]
        public unsafe override int RF_GetInventorySessionTarget ()
        {
            if (id_RF_GetInventorySessionTarget == IntPtr.Zero)
                id_RF_GetInventorySessionTarget = JNIEnv.GetMethodID (class_ref, "RF_GetInventorySessionTarget", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetInventorySessionTarget);
        }

        /// <summary>
        /// String getter: CallObjectMethod then GetString, which takes over the returned reference.
        /// </summary>
        [Register ("RF_GetLibVersion", "()Ljava/lang/String;", "GetRF_GetLibVersionHandler")]
        public unsafe override string RF_GetLibVersion ()
        {
            if (id_RF_GetLibVersion == IntPtr.Zero)
                id_RF_GetLibVersion = JNIEnv.GetMethodID (class_ref, "RF_GetLibVersion", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_RF_GetLibVersion), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// "()I" getter; it and RF_GetMinSingulationControl have separate slots and separate Java
        /// methods.
        /// </summary>
        [Register ("RF_GetMaxSingulationControl", "()I", "GetRF_GetMaxSingulationControlHandler")]
        public unsafe override int RF_GetMaxSingulationControl ()
        {
            if (id_RF_GetMaxSingulationControl == IntPtr.Zero)
                id_RF_GetMaxSingulationControl = JNIEnv.GetMethodID (class_ref, "RF_GetMaxSingulationControl", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetMaxSingulationControl);
        }

        /// <summary>
        /// Parameterless int getter, paired with the maximum getter above.
        /// </summary>
        [Register ("RF_GetMinSingulationControl", "()I", "GetRF_GetMinSingulationControlHandler")]
        public unsafe override int RF_GetMinSingulationControl ()
        {
            if (id_RF_GetMinSingulationControl == IntPtr.Zero)
                id_RF_GetMinSingulationControl = JNIEnv.GetMethodID (class_ref, "RF_GetMinSingulationControl", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetMinSingulationControl);
        }

        /// <summary>
        /// Returns a managed copy of a Java string, converted the same way as RF_GetLibVersion.
        /// </summary>
        [Register ("RF_GetRFIDVersion", "()Ljava/lang/String;", "GetRF_GetRFIDVersionHandler")]
        public unsafe override string RF_GetRFIDVersion ()
        {
            if (id_RF_GetRFIDVersion == IntPtr.Zero)
                id_RF_GetRFIDVersion = JNIEnv.GetMethodID (class_ref, "RF_GetRFIDVersion", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_RF_GetRFIDVersion), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Int getter; the value reaches the caller unchanged.
        /// </summary>
        [Register ("RF_GetRFMode", "()I", "GetRF_GetRFModeHandler")]
        public unsafe override int RF_GetRFMode ()
        {
            if (id_RF_GetRFMode == IntPtr.Zero)
                id_RF_GetRFMode = JNIEnv.GetMethodID (class_ref, "RF_GetRFMode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetRFMode);
        }

        /// <summary>
        /// "()I" call through a cached ID, like the other RF_ getters.
        /// </summary>
        [Register ("RF_GetRadioPowerState", "()I", "GetRF_GetRadioPowerStateHandler")]
        public unsafe override int RF_GetRadioPowerState ()
        {
            if (id_RF_GetRadioPowerState == IntPtr.Zero)
                id_RF_GetRadioPowerState = JNIEnv.GetMethodID (class_ref, "RF_GetRadioPowerState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetRadioPowerState);
        }

        /// <summary>
        /// Int getter with no arguments and its own slot.
        /// </summary>
        [Register ("RF_GetRegion", "()I", "GetRF_GetRegionHandler")]
        public unsafe override int RF_GetRegion ()
        {
            if (id_RF_GetRegion == IntPtr.Zero)
                id_RF_GetRegion = JNIEnv.GetMethodID (class_ref, "RF_GetRegion", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetRegion);
        }

        /// <summary>
        /// Same int getter pattern, no arguments and no local references.
        /// </summary>
        [Register ("RF_GetRssiTrackingState", "()I", "GetRF_GetRssiTrackingStateHandler")]
        public unsafe override int RF_GetRssiTrackingState ()
        {
            if (id_RF_GetRssiTrackingState == IntPtr.Zero)
                id_RF_GetRssiTrackingState = JNIEnv.GetMethodID (class_ref, "RF_GetRssiTrackingState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetRssiTrackingState);
        }

        /// <summary>
        /// The descriptor returns an object, so the call goes through CallObjectMethod and the
        /// result is wrapped rather than converted to a primitive.
        /// </summary>
        [Register ("RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;", "GetRF_GetSelectionHandler")]
        public unsafe override global::Cydevik.Sled.SelectionCriterias RF_GetSelection ()
        {
            if (id_RF_GetSelection == IntPtr.Zero)
                id_RF_GetSelection = JNIEnv.GetMethodID (class_ref, "RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;");
            // GetObject wraps the returned handle in a managed SelectionCriterias, and
            // TransferLocalRef lets it take over the local reference returned by the call.
            return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.SelectionCriterias> (JNIEnv.CallObjectMethod  (Handle, id_RF_GetSelection), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Int getter; no argument array is needed.
        /// </summary>
        [Register ("RF_GetSelectionFlag", "()I", "GetRF_GetSelectionFlagHandler")]
        public unsafe override int RF_GetSelectionFlag ()
        {
            if (id_RF_GetSelectionFlag == IntPtr.Zero)
                id_RF_GetSelectionFlag = JNIEnv.GetMethodID (class_ref, "RF_GetSelectionFlag", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetSelectionFlag);
        }

        /// <summary>
        /// Parameterless "()I" call through the cached ID.
        /// </summary>
        [Register ("RF_GetSession", "()I", "GetRF_GetSessionHandler")]
        public unsafe override int RF_GetSession ()
        {
            if (id_RF_GetSession == IntPtr.Zero)
                id_RF_GetSession = JNIEnv.GetMethodID (class_ref, "RF_GetSession", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetSession);
        }

        /// <summary>
        /// Int getter; the cache slot shares its name with the method.
        /// </summary>
        [Register ("RF_GetSingulationControl", "()I", "GetRF_GetSingulationControlHandler")]
        public unsafe override int RF_GetSingulationControl ()
        {
            if (id_RF_GetSingulationControl == IntPtr.Zero)
                id_RF_GetSingulationControl = JNIEnv.GetMethodID (class_ref, "RF_GetSingulationControl", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetSingulationControl);
        }

        /// <summary>
        /// Same pattern, no arguments and an int result.
        /// </summary>
        [Register ("RF_GetToggle", "()I", "GetRF_GetToggleHandler")]
        public unsafe override int RF_GetToggle ()
        {
            if (id_RF_GetToggle == IntPtr.Zero)
                id_RF_GetToggle = JNIEnv.GetMethodID (class_ref, "RF_GetToggle", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_GetToggle);
        }

        /// <summary>
        /// Parameterless int call; like every "()I" method here it passes only Handle and the ID.
        /// </summary>
        [Register ("RF_ModuleReboot", "()I", "GetRF_ModuleRebootHandler")]
        public unsafe override int RF_ModuleReboot ()
        {
            if (id_RF_ModuleReboot == IntPtr.Zero)
                id_RF_ModuleReboot = JNIEnv.GetMethodID (class_ref, "RF_ModuleReboot", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_ModuleReboot);
        }

        /// <summary>
        /// Another no-argument call returning an int from the Java side.
        /// </summary>
        [Register ("RF_RemoveSelection", "()I", "GetRF_RemoveSelectionHandler")]
        public unsafe override int RF_RemoveSelection ()
        {
            if (id_RF_RemoveSelection == IntPtr.Zero)
                id_RF_RemoveSelection = JNIEnv.GetMethodID (class_ref, "RF_RemoveSelection", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_RemoveSelection);
        }

        /// <summary>
        /// No arguments and an int result, cached in id_RF_ResetConfigToFactoryDefaults.
        /// </summary>
        [Register ("RF_ResetConfigToFactoryDefaults", "()I", "GetRF_ResetConfigToFactoryDefaultsHandler")]
        public unsafe override int RF_ResetConfigToFactoryDefaults ()
        {
            if (id_RF_ResetConfigToFactoryDefaults == IntPtr.Zero)
                id_RF_ResetConfigToFactoryDefaults = JNIEnv.GetMethodID (class_ref, "RF_ResetConfigToFactoryDefaults", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_ResetConfigToFactoryDefaults);
        }

        /// <summary>
        /// "(I)I" setter: p0 in slot 0 of a one-element array, int result returned as is.
        /// </summary>
        [Register ("RF_SetAccessTimeout", "(I)I", "GetRF_SetAccessTimeout_IHandler")]
        public unsafe override int RF_SetAccessTimeout (int p0)
        {
            if (id_RF_SetAccessTimeout_I == IntPtr.Zero)
                id_RF_SetAccessTimeout_I = JNIEnv.GetMethodID (class_ref, "RF_SetAccessTimeout", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetAccessTimeout_I, __args);
        }

        /// <summary>
        /// One-int setter with the same stack array as the others.
        /// </summary>
        [Register ("RF_SetDutyCycle", "(I)I", "GetRF_SetDutyCycle_IHandler")]
        public unsafe override int RF_SetDutyCycle (int p0)
        {
            if (id_RF_SetDutyCycle_I == IntPtr.Zero)
                id_RF_SetDutyCycle_I = JNIEnv.GetMethodID (class_ref, "RF_SetDutyCycle", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetDutyCycle_I, __args);
        }

        [Register ("RF_SetDwelltime", "(I)I", "GetRF_SetDwelltime_IHandler")]
        public unsafe override int RF_SetDwelltime (int p0)
        {
            if (id_RF_SetDwelltime_I == IntPtr.Zero)
                id_RF_SetDwelltime_I = JNIEnv.GetMethodID (class_ref, "RF_SetDwelltime", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetDwelltime_I, __args);
        }

        /// <summary>
        /// Same one-int shape; nothing is allocated on the Java side for an int.
        /// </summary>
        [Register ("RF_SetInventorySessionTarget", "(I)I", "GetRF_SetInventorySessionTarget_IHandler")]
        public unsafe override int RF_SetInventorySessionTarget (int p0)
        {
            if (id_RF_SetInventorySessionTarget_I == IntPtr.Zero)
                id_RF_SetInventorySessionTarget_I = JNIEnv.GetMethodID (class_ref, "RF_SetInventorySessionTarget", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetInventorySessionTarget_I, __args);
        }

        /// <summary>
        /// One int in, one int out.
        /// </summary>
        [Register ("RF_SetRFMode", "(I)I", "GetRF_SetRFMode_IHandler")]
        public unsafe override int RF_SetRFMode (int p0)
        {
            if (id_RF_SetRFMode_I == IntPtr.Zero)
                id_RF_SetRFMode_I = JNIEnv.GetMethodID (class_ref, "RF_SetRFMode", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetRFMode_I, __args);
        }

        /// <summary>
        /// Int setter, identical in form to RF_SetRFMode.
        /// </summary>
        [Register ("RF_SetRadioPowerState", "(I)I", "GetRF_SetRadioPowerState_IHandler")]
        public unsafe override int RF_SetRadioPowerState (int p0)
        {
            if (id_RF_SetRadioPowerState_I == IntPtr.Zero)
                id_RF_SetRadioPowerState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRadioPowerState", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetRadioPowerState_I, __args);
        }

        /// <summary>
        /// One-slot argument array holding p0, then CallIntMethod.
        /// </summary>
        [Register ("RF_SetRegion", "(I)I", "GetRF_SetRegion_IHandler")]
        public unsafe override int RF_SetRegion (int p0)
        {
            if (id_RF_SetRegion_I == IntPtr.Zero)
                id_RF_SetRegion_I = JNIEnv.GetMethodID (class_ref, "RF_SetRegion", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetRegion_I, __args);
        }

        /// <summary>
        /// Int setter following the same three steps: cache the ID, fill the array, call.
        /// </summary>
        [Register ("RF_SetRssiTrackingState", "(I)I", "GetRF_SetRssiTrackingState_IHandler")]
        public unsafe override int RF_SetRssiTrackingState (int p0)
        {
            if (id_RF_SetRssiTrackingState_I == IntPtr.Zero)
                id_RF_SetRssiTrackingState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRssiTrackingState", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetRssiTrackingState_I, __args);
        }

        /// <summary>
        /// The SelectionCriterias argument goes over as its existing Java handle, as the listener
        /// does in BC_ResumeBarcode, so nothing is freed afterwards.
        /// </summary>
        [Register ("RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I", "GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler")]
        public unsafe override int RF_SetSelection (global::Cydevik.Sled.SelectionCriterias p0)
        {
            if (id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ == IntPtr.Zero)
                id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ = JNIEnv.GetMethodID (class_ref, "RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_, __args);
        }

        /// <summary>
        /// One-int setter with its own cached ID.
        /// </summary>
        [Register ("RF_SetSelectionFlag", "(I)I", "GetRF_SetSelectionFlag_IHandler")]
        public unsafe override int RF_SetSelectionFlag (int p0)
        {
            if (id_RF_SetSelectionFlag_I == IntPtr.Zero)
                id_RF_SetSelectionFlag_I = JNIEnv.GetMethodID (class_ref, "RF_SetSelectionFlag", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetSelectionFlag_I, __args);
        }

        /// <summary>
        /// Int setter; the argument is placed in slot 0.
        /// </summary>
        [Register ("RF_SetSession", "(I)I", "GetRF_SetSession_IHandler")]
        public unsafe override int RF_SetSession (int p0)
        {
            if (id_RF_SetSession_I == IntPtr.Zero)
                id_RF_SetSession_I = JNIEnv.GetMethodID (class_ref, "RF_SetSession", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetSession_I, __args);
        }

        /// <summary>
        /// "(III)I": three ints in slots 0, 1 and 2 in parameter order; since all share one type,
        /// swapping them would pass values to the wrong Java parameters without any error.
        /// </summary>
        [Register ("RF_SetSingulationControl", "(III)I", "GetRF_SetSingulationControl_IIIHandler")]
        public unsafe override int RF_SetSingulationControl (int p0, int p1, int p2)
        {
            if (id_RF_SetSingulationControl_III == IntPtr.Zero)
                id_RF_SetSingulationControl_III = JNIEnv.GetMethodID (class_ref, "RF_SetSingulationControl", "(III)I");
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            __args [2] = new JValue (p2);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetSingulationControl_III, __args);
        }

        /// <summary>
        /// One-int setter with the standard array.
        /// </summary>
        [Register ("RF_SetToggle", "(I)I", "GetRF_SetToggle_IHandler")]
        public unsafe override int RF_SetToggle (int p0)
        {
            if (id_RF_SetToggle_I == IntPtr.Zero)
                id_RF_SetToggle_I = JNIEnv.GetMethodID (class_ref, "RF_SetToggle", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_RF_SetToggle_I, __args);
        }

        /// <summary>
        /// Single String parameter: the one argument is converted, passed in slot 0 and deleted in
        /// the finally.
        /// </summary>
        [Register ("RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I", "GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler")]
        public unsafe override int RF_UpdateRFIDFirmware (string p0)
        {
            if (id_RF_UpdateRFIDFirmware_Ljava_lang_String_ == IntPtr.Zero)
                id_RF_UpdateRFIDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I");
            // The Java copy of p0 is the only resource this method owns, released once the call
            // ends.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallIntMethod  (Handle, id_RF_UpdateRFIDFirmware_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// "(ZZZ)I": three booleans in slot order; as with the three ints above, a swap would pass
        /// type checks unnoticed.
        /// </summary>
        [Register ("RF_PerformInventory", "(ZZZ)I", "GetRF_PerformInventory_ZZZHandler")]
        public unsafe override int RF_PerformInventory (bool p0, bool p1, bool p2)
        {
            if (id_RF_PerformInventory_ZZZ == IntPtr.Zero)
                id_RF_PerformInventory_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventory", "(ZZZ)I");
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            __args [2] = new JValue (p2);
            return JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventory_ZZZ, __args);
        }

        /// <summary>
        /// One String argument, handled with NewString before the call and DeleteLocalRef after it.
        /// </summary>
        [Register ("RF_PerformInventoryForLocating", "(Ljava/lang/String;)I", "GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler")]
        public unsafe override int RF_PerformInventoryForLocating (string p0)
        {
            if (id_RF_PerformInventoryForLocating_Ljava_lang_String_ == IntPtr.Zero)
                id_RF_PerformInventoryForLocating_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryForLocating", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventoryForLocating_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Same three-boolean layout as RF_PerformInventory, with a separate method name and cache
        /// slot.
        /// </summary>
        [Register ("RF_PerformInventoryWithLocating", "(ZZZ)I", "GetRF_PerformInventoryWithLocating_ZZZHandler")]
        public unsafe override int RF_PerformInventoryWithLocating (bool p0, bool p1, bool p2)
        {
            if (id_RF_PerformInventoryWithLocating_ZZZ == IntPtr.Zero)
                id_RF_PerformInventoryWithLocating_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryWithLocating", "(ZZZ)I");
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            __args [2] = new JValue (p2);
            return JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventoryWithLocating_ZZZ, __args);
        }

        /// <summary>
        /// Parameterless int call with no arguments to convert.
        /// </summary>
        [Register ("RF_StopInventory", "()I", "GetRF_StopInventoryHandler")]
        public unsafe override int RF_StopInventory ()
        {
            if (id_RF_StopInventory == IntPtr.Zero)
                id_RF_StopInventory = JNIEnv.GetMethodID (class_ref, "RF_StopInventory", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_RF_StopInventory);
        }

        /// <summary>
        /// "(Z)I": one boolean in slot 0, an int back.
        /// </summary>
        [Register ("SB_EnableAim", "(Z)I", "GetSB_EnableAim_ZHandler")]
        public unsafe override int SB_EnableAim (bool p0)
        {
            if (id_SB_EnableAim_Z == IntPtr.Zero)
                id_SB_EnableAim_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableAim", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_EnableAim_Z, __args);
        }

        /// <summary>
        /// Boolean setter with the same one-slot array.
        /// </summary>
        [Register ("SB_EnableBarcodeScanner", "(Z)I", "GetSB_EnableBarcodeScanner_ZHandler")]
        public unsafe override int SB_EnableBarcodeScanner (bool p0)
        {
            if (id_SB_EnableBarcodeScanner_Z == IntPtr.Zero)
                id_SB_EnableBarcodeScanner_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeScanner", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_EnableBarcodeScanner_Z, __args);
        }

        /// <summary>
        /// Same shape as SB_EnableAim; p0 is wrapped as a JNI boolean.
        /// </summary>
        [Register ("SB_EnableBarcodeSound", "(Z)I", "GetSB_EnableBarcodeSound_ZHandler")]
        public unsafe override int SB_EnableBarcodeSound (bool p0)
        {
            if (id_SB_EnableBarcodeSound_Z == IntPtr.Zero)
                id_SB_EnableBarcodeSound_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeSound", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_EnableBarcodeSound_Z, __args);
        }

        /// <summary>
        /// Single-boolean overload of SB_EnableIllumination, cached in id_SB_EnableIllumination_Z.
        /// </summary>
        [Register ("SB_EnableIllumination", "(Z)I", "GetSB_EnableIllumination_ZHandler")]
        public unsafe override int SB_EnableIllumination (bool p0)
        {
            if (id_SB_EnableIllumination_Z == IntPtr.Zero)
                id_SB_EnableIllumination_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_EnableIllumination_Z, __args);
        }

        /// <summary>
        /// "(Z[B)I" overload: the byte array is copied into a new Java byte[] before the call and
        /// its contents copied back afterwards.
        /// </summary>
        [Register ("SB_EnableIllumination", "(Z[B)I", "GetSB_EnableIllumination_ZarrayBHandler")]
        public unsafe override int SB_EnableIllumination (bool p0, byte[] p1)
        {
            if (id_SB_EnableIllumination_ZarrayB == IntPtr.Zero)
                id_SB_EnableIllumination_ZarrayB = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z[B)I");
            // NewArray makes a Java byte[] holding p1's contents; the Java method works on that
            // copy, not on p1 itself.
            IntPtr native_p1 = JNIEnv.NewArray (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                return JNIEnv.CallIntMethod  (Handle, id_SB_EnableIllumination_ZarrayB, __args);
            } finally {
                // Copy-back and deletion run only when p1 is not null; with a null p1 the finally
                // does nothing.
                if (p1 != null) {
                    // CopyArray writes the Java array's bytes back into p1, so changes the Java
                    // method made to its argument reach the caller; being in finally, it also runs
                    // when the call throws.
                    JNIEnv.CopyArray (native_p1, p1);
                    // Deleted only after the copy-back, since CopyArray still reads from
                    // native_p1.
                    JNIEnv.DeleteLocalRef (native_p1);
                }
            }
        }

        /// <summary>
        /// Int in, String out: the argument array is built as for the int setters, then the object
        /// result goes through GetString.
        /// </summary>
        [Register ("SB_GetBarcodePresetValue", "(I)Ljava/lang/String;", "GetSB_GetBarcodePresetValue_IHandler")]
        public unsafe override string SB_GetBarcodePresetValue (int p0)
        {
            if (id_SB_GetBarcodePresetValue_I == IntPtr.Zero)
                id_SB_GetBarcodePresetValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodePresetValue", "(I)Ljava/lang/String;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            // GetString takes over the returned local reference through TransferLocalRef, so no
            // DeleteLocalRef appears here.
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SB_GetBarcodePresetValue_I, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Parameterless int getter on the SB_ side.
        /// </summary>
        [Register ("SB_GetBarcodeSoundState", "()I", "GetSB_GetBarcodeSoundStateHandler")]
        public unsafe override int SB_GetBarcodeSoundState ()
        {
            if (id_SB_GetBarcodeSoundState == IntPtr.Zero)
                id_SB_GetBarcodeSoundState = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeSoundState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SB_GetBarcodeSoundState);
        }

        /// <summary>
        /// Int getter; it and BC_GetBarcodeTriggerMode call different Java methods with separate
        /// cache slots.
        /// </summary>
        [Register ("SB_GetBarcodeTriggerMode", "()I", "GetSB_GetBarcodeTriggerModeHandler")]
        public unsafe override int SB_GetBarcodeTriggerMode ()
        {
            if (id_SB_GetBarcodeTriggerMode == IntPtr.Zero)
                id_SB_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeTriggerMode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SB_GetBarcodeTriggerMode);
        }

        /// <summary>
        /// Unlike the other getters it takes an int, so a one-slot array is built before
        /// CallIntMethod.
        /// </summary>
        [Register ("SB_GetParamValue", "(I)I", "GetSB_GetParamValue_IHandler")]
        public unsafe override int SB_GetParamValue (int p0)
        {
            if (id_SB_GetParamValue_I == IntPtr.Zero)
                id_SB_GetParamValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetParamValue", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_GetParamValue_I, __args);
        }

        /// <summary>
        /// String getter converted through GetString with TransferLocalRef.
        /// </summary>
        [Register ("SB_GetRevision", "()Ljava/lang/String;", "GetSB_GetRevisionHandler")]
        public unsafe override string SB_GetRevision ()
        {
            if (id_SB_GetRevision == IntPtr.Zero)
                id_SB_GetRevision = JNIEnv.GetMethodID (class_ref, "SB_GetRevision", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SB_GetRevision), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Parameterless int call.
        /// </summary>
        [Register ("SB_ResetBarcodeConfiguration", "()I", "GetSB_ResetBarcodeConfigurationHandler")]
        public unsafe override int SB_ResetBarcodeConfiguration ()
        {
            if (id_SB_ResetBarcodeConfiguration == IntPtr.Zero)
                id_SB_ResetBarcodeConfiguration = JNIEnv.GetMethodID (class_ref, "SB_ResetBarcodeConfiguration", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SB_ResetBarcodeConfiguration);
        }

        /// <summary>
        /// "(ILjava/lang/String;)I": int in slot 0, the converted p1 in slot 1; only p1 needs
        /// deleting afterwards.
        /// </summary>
        [Register ("SB_SetBarcodePresetValue", "(ILjava/lang/String;)I", "GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler")]
        public unsafe override int SB_SetBarcodePresetValue (int p0, string p1)
        {
            if (id_SB_SetBarcodePresetValue_ILjava_lang_String_ == IntPtr.Zero)
                id_SB_SetBarcodePresetValue_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SB_SetBarcodePresetValue", "(ILjava/lang/String;)I");
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                return JNIEnv.CallIntMethod  (Handle, id_SB_SetBarcodePresetValue_ILjava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        /// <summary>
        /// One-int setter, kept apart from BC_SetBarcodeTriggerMode by its own ID.
        /// </summary>
        [Register ("SB_SetBarcodeTriggerMode", "(I)I", "GetSB_SetBarcodeTriggerMode_IHandler")]
        public unsafe override int SB_SetBarcodeTriggerMode (int p0)
        {
            if (id_SB_SetBarcodeTriggerMode_I == IntPtr.Zero)
                id_SB_SetBarcodeTriggerMode_I = JNIEnv.GetMethodID (class_ref, "SB_SetBarcodeTriggerMode", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_SetBarcodeTriggerMode_I, __args);
        }

        /// <summary>
        /// "(II)I": two ints in slots 0 and 1 in parameter order.
        /// </summary>
        [Register ("SB_SetParamValue", "(II)I", "GetSB_SetParamValue_IIHandler")]
        public unsafe override int SB_SetParamValue (int p0, int p1)
        {
            if (id_SB_SetParamValue_II == IntPtr.Zero)
                id_SB_SetParamValue_II = JNIEnv.GetMethodID (class_ref, "SB_SetParamValue", "(II)I");
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0);
            __args [1] = new JValue (p1);
            return JNIEnv.CallIntMethod  (Handle, id_SB_SetParamValue_II, __args);
        }

        /// <summary>
        /// One boolean in slot 0, int result.
        /// </summary>
        [Register ("SB_StartScan", "(Z)I", "GetSB_StartScan_ZHandler")]
        public unsafe override int SB_StartScan (bool p0)
        {
            if (id_SB_StartScan_Z == IntPtr.Zero)
                id_SB_StartScan_Z = JNIEnv.GetMethodID (class_ref, "SB_StartScan", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SB_StartScan_Z, __args);
        }

        /// <summary>
        /// "()Z": a boolean result, so CallBooleanMethod is used and its value returned as a C#
        /// bool.
        /// </summary>
        [Register ("SD_Close", "()Z", "GetSD_CloseHandler")]
        public unsafe override bool SD_Close ()
        {
            if (id_SD_Close == IntPtr.Zero)
                id_SD_Close = JNIEnv.GetMethodID (class_ref, "SD_Close", "()Z");
            return JNIEnv.CallBooleanMethod  (Handle, id_SD_Close);
        }

        /// <summary>
        /// Parameterless SD_Open, cached in id_SD_Open and returning a boolean like SD_Close.
        /// </summary>
        [Register ("SD_Open", "()Z", "GetSD_OpenHandler")]
        public unsafe override bool SD_Open ()
        {
            if (id_SD_Open == IntPtr.Zero)
                id_SD_Open = JNIEnv.GetMethodID (class_ref, "SD_Open", "()Z");
            return JNIEnv.CallBooleanMethod  (Handle, id_SD_Open);
        }

        /// <summary>
        /// String overload of SD_Open: the argument is converted and deleted around the call, and
        /// CallBooleanMethod returns the result.
        /// </summary>
        [Register ("SD_Open", "(Ljava/lang/String;)Z", "GetSD_Open_Ljava_lang_String_Handler")]
        public unsafe override bool SD_Open (string p0)
        {
            if (id_SD_Open_Ljava_lang_String_ == IntPtr.Zero)
                id_SD_Open_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_Open", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallBooleanMethod  (Handle, id_SD_Open_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Int getter on the SD_ side with no arguments.
        /// </summary>
        [Register ("SD_GetAutoSleepTimeout", "()I", "GetSD_GetAutoSleepTimeoutHandler")]
        public unsafe override int SD_GetAutoSleepTimeout ()
        {
            if (id_SD_GetAutoSleepTimeout == IntPtr.Zero)
                id_SD_GetAutoSleepTimeout = JNIEnv.GetMethodID (class_ref, "SD_GetAutoSleepTimeout", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetAutoSleepTimeout);
        }

        /// <summary>
        /// String result converted by GetString, which takes over the returned reference.
        /// </summary>
        [Register ("SD_GetBTName", "()Ljava/lang/String;", "GetSD_GetBTNameHandler")]
        public unsafe override string SD_GetBTName ()
        {
            if (id_SD_GetBTName == IntPtr.Zero)
                id_SD_GetBTName = JNIEnv.GetMethodID (class_ref, "SD_GetBTName", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SD_GetBTName), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same string getter pattern as SD_GetBTName.
        /// </summary>
        [Register ("SD_GetBTVersion", "()Ljava/lang/String;", "GetSD_GetBTVersionHandler")]
        public unsafe override string SD_GetBTVersion ()
        {
            if (id_SD_GetBTVersion == IntPtr.Zero)
                id_SD_GetBTVersion = JNIEnv.GetMethodID (class_ref, "SD_GetBTVersion", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SD_GetBTVersion), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Parameterless int getter.
        /// </summary>
        [Register ("SD_GetBatteryStatus", "()I", "GetSD_GetBatteryStatusHandler")]
        public unsafe override int SD_GetBatteryStatus ()
        {
            if (id_SD_GetBatteryStatus == IntPtr.Zero)
                id_SD_GetBatteryStatus = JNIEnv.GetMethodID (class_ref, "SD_GetBatteryStatus", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetBatteryStatus);
        }

        /// <summary>
        /// String getter; CallObjectMethod then GetString.
        /// </summary>
        [Register ("SD_GetBootLoaderVersion", "()Ljava/lang/String;", "GetSD_GetBootLoaderVersionHandler")]
        public unsafe override string SD_GetBootLoaderVersion ()
        {
            if (id_SD_GetBootLoaderVersion == IntPtr.Zero)
                id_SD_GetBootLoaderVersion = JNIEnv.GetMethodID (class_ref, "SD_GetBootLoaderVersion", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SD_GetBootLoaderVersion), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// "()I" getter through the cached ID.
        /// </summary>
        [Register ("SD_GetBuzzerLevel", "()I", "GetSD_GetBuzzerLevelHandler")]
        public unsafe override int SD_GetBuzzerLevel ()
        {
            if (id_SD_GetBuzzerLevel == IntPtr.Zero)
                id_SD_GetBuzzerLevel = JNIEnv.GetMethodID (class_ref, "SD_GetBuzzerLevel", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetBuzzerLevel);
        }

        /// <summary>
        /// Int getter with no arguments.
        /// </summary>
        [Register ("SD_GetBuzzerState", "()I", "GetSD_GetBuzzerStateHandler")]
        public unsafe override int SD_GetBuzzerState ()
        {
            if (id_SD_GetBuzzerState == IntPtr.Zero)
                id_SD_GetBuzzerState = JNIEnv.GetMethodID (class_ref, "SD_GetBuzzerState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetBuzzerState);
        }

        /// <summary>
        /// Same int pattern, its own slot.
        /// </summary>
        [Register ("SD_GetChargeState", "()I", "GetSD_GetChargeStateHandler")]
        public unsafe override int SD_GetChargeState ()
        {
            if (id_SD_GetChargeState == IntPtr.Zero)
                id_SD_GetChargeState = JNIEnv.GetMethodID (class_ref, "SD_GetChargeState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetChargeState);
        }

        /// <summary>
        /// Parameterless int getter.
        /// </summary>
        [Register ("SD_GetModeKeyEnableState", "()I", "GetSD_GetModeKeyEnableStateHandler")]
        public unsafe override int SD_GetModeKeyEnableState ()
        {
            if (id_SD_GetModeKeyEnableState == IntPtr.Zero)
                id_SD_GetModeKeyEnableState = JNIEnv.GetMethodID (class_ref, "SD_GetModeKeyEnableState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetModeKeyEnableState);
        }

        /// <summary>
        /// String getter converted the same way as the version getters.
        /// </summary>
        [Register ("SD_GetSerialNumber", "()Ljava/lang/String;", "GetSD_GetSerialNumberHandler")]
        public unsafe override string SD_GetSerialNumber ()
        {
            if (id_SD_GetSerialNumber == IntPtr.Zero)
                id_SD_GetSerialNumber = JNIEnv.GetMethodID (class_ref, "SD_GetSerialNumber", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SD_GetSerialNumber), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Int getter, no arguments.
        /// </summary>
        [Register ("SD_GetTriggerKeyEnableState", "()I", "GetSD_GetTriggerKeyEnableStateHandler")]
        public unsafe override int SD_GetTriggerKeyEnableState ()
        {
            if (id_SD_GetTriggerKeyEnableState == IntPtr.Zero)
                id_SD_GetTriggerKeyEnableState = JNIEnv.GetMethodID (class_ref, "SD_GetTriggerKeyEnableState", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetTriggerKeyEnableState);
        }

        /// <summary>
        /// Int getter with its own slot, apart from the SB_ and BC_ trigger-mode getters.
        /// </summary>
        [Register ("SD_GetTriggerMode", "()I", "GetSD_GetTriggerModeHandler")]
        public unsafe override int SD_GetTriggerMode ()
        {
            if (id_SD_GetTriggerMode == IntPtr.Zero)
                id_SD_GetTriggerMode = JNIEnv.GetMethodID (class_ref, "SD_GetTriggerMode", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_GetTriggerMode);
        }

        /// <summary>
        /// String getter using CallObjectMethod and GetString.
        /// </summary>
        [Register ("SD_GetVersion", "()Ljava/lang/String;", "GetSD_GetVersionHandler")]
        public unsafe override string SD_GetVersion ()
        {
            if (id_SD_GetVersion == IntPtr.Zero)
                id_SD_GetVersion = JNIEnv.GetMethodID (class_ref, "SD_GetVersion", "()Ljava/lang/String;");
            return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SD_GetVersion), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Parameterless int call.
        /// </summary>
        [Register ("SD_ResetConfiguration", "()I", "GetSD_ResetConfigurationHandler")]
        public unsafe override int SD_ResetConfiguration ()
        {
            if (id_SD_ResetConfiguration == IntPtr.Zero)
                id_SD_ResetConfiguration = JNIEnv.GetMethodID (class_ref, "SD_ResetConfiguration", "()I");
            return JNIEnv.CallIntMethod  (Handle, id_SD_ResetConfiguration);
        }

        /// <summary>
        /// One-int setter; p0 goes in slot 0.
        /// </summary>
        [Register ("SD_SetAutoSleepTimeout", "(I)I", "GetSD_SetAutoSleepTimeout_IHandler")]
        public unsafe override int SD_SetAutoSleepTimeout (int p0)
        {
            if (id_SD_SetAutoSleepTimeout_I == IntPtr.Zero)
                id_SD_SetAutoSleepTimeout_I = JNIEnv.GetMethodID (class_ref, "SD_SetAutoSleepTimeout", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetAutoSleepTimeout_I, __args);
        }

        /// <summary>
        /// Single String argument converted to a Java string before the call and deleted in the
        /// finally.
        /// </summary>
        [Register ("SD_SetBTName", "(Ljava/lang/String;)I", "GetSD_SetBTName_Ljava_lang_String_Handler")]
        public unsafe override int SD_SetBTName (string p0)
        {
            if (id_SD_SetBTName_Ljava_lang_String_ == IntPtr.Zero)
                id_SD_SetBTName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SetBTName", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallIntMethod  (Handle, id_SD_SetBTName_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Takes an int, not a bool, matching "(I)I"; the value is passed as given.
        /// </summary>
        [Register ("SD_SetBuzzerEnable", "(I)I", "GetSD_SetBuzzerEnable_IHandler")]
        public unsafe override int SD_SetBuzzerEnable (int p0)
        {
            if (id_SD_SetBuzzerEnable_I == IntPtr.Zero)
                id_SD_SetBuzzerEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerEnable", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetBuzzerEnable_I, __args);
        }

        /// <summary>
        /// One-int setter with the standard array.
        /// </summary>
        [Register ("SD_SetBuzzerLevel", "(I)I", "GetSD_SetBuzzerLevel_IHandler")]
        public unsafe override int SD_SetBuzzerLevel (int p0)
        {
            if (id_SD_SetBuzzerLevel_I == IntPtr.Zero)
                id_SD_SetBuzzerLevel_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerLevel", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetBuzzerLevel_I, __args);
        }

        /// <summary>
        /// Int setter; like SD_SetBuzzerEnable it passes an int, not a boolean.
        /// </summary>
        [Register ("SD_SetModeKeyEnable", "(I)I", "GetSD_SetModeKeyEnable_IHandler")]
        public unsafe override int SD_SetModeKeyEnable (int p0)
        {
            if (id_SD_SetModeKeyEnable_I == IntPtr.Zero)
                id_SD_SetModeKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetModeKeyEnable", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetModeKeyEnable_I, __args);
        }

        /// <summary>
        /// One-int setter in the same form.
        /// </summary>
        [Register ("SD_SetTriggerKeyEnable", "(I)I", "GetSD_SetTriggerKeyEnable_IHandler")]
        public unsafe override int SD_SetTriggerKeyEnable (int p0)
        {
            if (id_SD_SetTriggerKeyEnable_I == IntPtr.Zero)
                id_SD_SetTriggerKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerKeyEnable", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetTriggerKeyEnable_I, __args);
        }

        /// <summary>
        /// Int setter with its own cached ID.
        /// </summary>
        [Register ("SD_SetTriggerMode", "(I)I", "GetSD_SetTriggerMode_IHandler")]
        public unsafe override int SD_SetTriggerMode (int p0)
        {
            if (id_SD_SetTriggerMode_I == IntPtr.Zero)
                id_SD_SetTriggerMode_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerMode", "(I)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallIntMethod  (Handle, id_SD_SetTriggerMode_I, __args);
        }

        /// <summary>
        /// Single String argument: converted before try, passed in slot 0, deleted afterwards.
        /// </summary>
        [Register ("SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler")]
        public unsafe override int SD_SmartUpdateSLEDFirmware (string p0)
        {
            if (id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
                id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallIntMethod  (Handle, id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Same one-string shape as SD_SmartUpdateSLEDFirmware, but a separate Java method with its
        /// own cached ID.
        /// </summary>
        [Register ("SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler")]
        public unsafe override int SD_UpdateSLEDFirmware (string p0)
        {
            if (id_SD_UpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
                id_SD_UpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                return JNIEnv.CallIntMethod  (Handle, id_SD_UpdateSLEDFirmware_Ljava_lang_String_, __args);
            } finally {
                // Released in finally, so the reference is freed even if the Java call throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }
    }
}
