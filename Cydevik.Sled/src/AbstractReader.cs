/*
 * Declares the managed side of a Java reader class as an abstract Java.Lang.Object subclass whose
 * Java class handle is looked up once and cached in a static field. Each device operation is an
 * abstract method for a subclass to implement, grouped by the prefixes BC_, RF_, SB_ and SD_.
 * Parameters are limited to int, bool, string, byte[] and bound Java objects, and results to int,
 * bool, string, void or a SelectionCriterias. The only constructor wraps an existing Java
 * reference, so an instance never creates its Java object itself.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled
{
    /// <summary>
    /// The Java base class co.kr.cydevik.sled.AbstractReader of Reader and BTReader;
    /// AbstractReaderInvoker overrides each of its abstract methods.
    /// </summary>
    [Register ("co/kr/cydevik/sled/AbstractReader", DoNotGenerateAcw=true)]
    public abstract class AbstractReader : Java.Lang.Object
    {
        /// <summary>
        /// Holds the JNI class reference; it stays zero until class_ref is first read, then
        /// JNIEnv.FindClass fills it through the ref argument so later reads reuse it instead of
        /// searching again.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Every method-ID lookup in AbstractReaderInvoker passes through this getter, so the class
        /// is resolved on the first lookup and the same reference serves both types.
        /// </summary>
        internal static IntPtr class_ref {
            get { return JNIEnv.FindClass ("co/kr/cydevik/sled/AbstractReader", ref java_class_handle); }
        }

        /// <summary>
        /// Tells the Java.Lang.Object base which Java class this binding stands for, using the
        /// cached reference from class_ref.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Managed partner of ThresholdClass; the invoker replaces this with its own type but keeps
        /// ThresholdClass, so both report the same Java class.
        /// </summary>
        protected override Type ThresholdType {
            get { return typeof (AbstractReader); }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer tells the base how the handle is
        /// owned, for example whether a local reference is taken over.
        /// </summary>
        protected AbstractReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Each abstract member has a Java method of the same name, but the invoker keys its
        /// lookups on name and descriptor strings, not on these declarations, so a change of
        /// signature here must be mirrored in those strings.
        /// </summary>
        public abstract int BC_GetBarcodeKeyFormat();
        public abstract int BC_GetBarcodeMultiScanNumber();
        public abstract int BC_GetBarcodeMultiScanState();
        public abstract int BC_GetBarcodeMultiScanType();
        public abstract int BC_GetBarcodeState();
        public abstract int BC_GetBarcodeTriggerMode();
        public abstract int BC_PauseBarcode();
        public abstract int BC_ResumeBarcode();
        /// <summary>
        /// The only void member; it overloads the int-returning BC_ResumeBarcode and takes a
        /// listener object instead of returning a result.
        /// </summary>
        public abstract void BC_ResumeBarcode(IBCResumeListener p0);
        public abstract int BC_SetBarcodeKeyFormat(int p0);
        public abstract int BC_SetBarcodeMultiScan(int p0);
        public abstract int BC_SetBarcodeMultiScanNumber(int p0);
        public abstract int BC_SetBarcodeMultiScanType(int p0);
        public abstract int BC_SetBarcodeTriggerMode(int p0);
        public abstract int BC_SetTriggerState(bool p0);
        public abstract int RF_BlockErase(int p0, int p1, int p2, string p3);
        public abstract int RF_BlockPermalock(int p0, int p1, int p2, string p3);
        public abstract int RF_BlockWrite(int p0, int p1, string p2, string p3);
        public abstract int RF_KILL(string p0, string p1, bool p2);
        public abstract int RF_LOCK(string p0, string p1, string p2, bool p3);
        public abstract int RF_READ(int p0, int p1, int p2, string p3, bool p4);
        public abstract int RF_WRITE(int p0, int p1, string p2, string p3, bool p4);
        public abstract int RF_WriteAccessPassword(string p0, string p1, bool p2);
        public abstract int RF_WriteKillPassword(string p0, string p1, bool p2);
        public abstract int RF_WriteTagID(int p0, string p1, string p2, bool p3);
        public abstract int RF_GetAccessTimeout();
        public abstract string RF_GetAvailableRegionAtThisDevice();
        public abstract int RF_GetDutyCycle();
        public abstract int RF_GetDwelltime();
        public abstract int RF_GetInventorySessionTarget();
        public abstract string RF_GetLibVersion();
        public abstract int RF_GetMaxSingulationControl();
        public abstract int RF_GetMinSingulationControl();
        public abstract string RF_GetRFIDVersion();
        public abstract int RF_GetRFMode();
        public abstract int RF_GetRadioPowerState();
        public abstract int RF_GetRegion();
        public abstract int RF_GetRssiTrackingState();
        /// <summary>
        /// The one member returning a bound Java object rather than a primitive or string;
        /// RF_SetSelection takes the same type back.
        /// </summary>
        public abstract SelectionCriterias RF_GetSelection();
        public abstract int RF_GetSelectionFlag();
        public abstract int RF_GetSession();
        public abstract int RF_GetSingulationControl();
        public abstract int RF_GetToggle();
        public abstract int RF_ModuleReboot();
        public abstract int RF_RemoveSelection();
        public abstract int RF_ResetConfigToFactoryDefaults();
        public abstract int RF_SetAccessTimeout(int p0);
        public abstract int RF_SetDutyCycle(int p0);
        public abstract int RF_SetDwelltime(int p0);
        public abstract int RF_SetInventorySessionTarget(int p0);
        public abstract int RF_SetRFMode(int p0);
        public abstract int RF_SetRadioPowerState(int p0);
        public abstract int RF_SetRegion(int p0);
        public abstract int RF_SetRssiTrackingState(int p0);
        public abstract int RF_SetSelection(SelectionCriterias p0);
        public abstract int RF_SetSelectionFlag(int p0);
        public abstract int RF_SetSession(int p0);
        public abstract int RF_SetSingulationControl(int p0, int p1, int p2);
        public abstract int RF_SetToggle(int p0);
        public abstract int RF_UpdateRFIDFirmware(string p0);
        public abstract int RF_PerformInventory(bool p0, bool p1, bool p2);
        public abstract int RF_PerformInventoryForLocating(string p0);
        public abstract int RF_PerformInventoryWithLocating(bool p0, bool p1, bool p2);
        public abstract int RF_StopInventory();
        public abstract int SB_EnableAim(bool p0);
        public abstract int SB_EnableBarcodeScanner(bool p0);
        public abstract int SB_EnableBarcodeSound(bool p0);
        public abstract int SB_EnableIllumination(bool p0);
        /// <summary>
        /// Overload of SB_EnableIllumination with an extra byte array; the invoker copies that
        /// array to Java and back.
        /// </summary>
        public abstract int SB_EnableIllumination(bool p0, byte[] p1);
        public abstract string SB_GetBarcodePresetValue(int p0);
        public abstract int SB_GetBarcodeSoundState();
        public abstract int SB_GetBarcodeTriggerMode();
        public abstract int SB_GetParamValue(int p0);
        public abstract string SB_GetRevision();
        public abstract int SB_ResetBarcodeConfiguration();
        public abstract int SB_SetBarcodePresetValue(int p0, string p1);
        public abstract int SB_SetBarcodeTriggerMode(int p0);
        public abstract int SB_SetParamValue(int p0, int p1);
        public abstract int SB_StartScan(bool p0);
        /// <summary>
        /// SD_Close and both SD_Open overloads return bool, unlike the int results of almost every
        /// other member.
        /// </summary>
        public abstract bool SD_Close();
        public abstract bool SD_Open();
        /// <summary>
        /// String overload of SD_Open; the Java side tells the two apart by descriptor, the
        /// parameterless one taking no arguments.
        /// </summary>
        public abstract bool SD_Open(string p0);
        public abstract int SD_GetAutoSleepTimeout();
        public abstract string SD_GetBTName();
        public abstract string SD_GetBTVersion();
        public abstract int SD_GetBatteryStatus();
        public abstract string SD_GetBootLoaderVersion();
        public abstract int SD_GetBuzzerLevel();
        public abstract int SD_GetBuzzerState();
        public abstract int SD_GetChargeState();
        public abstract int SD_GetModeKeyEnableState();
        public abstract string SD_GetSerialNumber();
        public abstract int SD_GetTriggerKeyEnableState();
        public abstract int SD_GetTriggerMode();
        public abstract string SD_GetVersion();
        public abstract int SD_ResetConfiguration();
        public abstract int SD_SetAutoSleepTimeout(int p0);
        public abstract int SD_SetBTName(string p0);
        public abstract int SD_SetBuzzerEnable(int p0);
        public abstract int SD_SetBuzzerLevel(int p0);
        public abstract int SD_SetModeKeyEnable(int p0);
        public abstract int SD_SetTriggerKeyEnable(int p0);
        public abstract int SD_SetTriggerMode(int p0);
        public abstract int SD_SmartUpdateSLEDFirmware(string p0);
        public abstract int SD_UpdateSLEDFirmware(string p0);
    }
}
