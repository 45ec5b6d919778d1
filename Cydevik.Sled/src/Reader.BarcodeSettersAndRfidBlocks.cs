/*
 * Binds the Reader's barcode setters, RFID block operations and first RFID getters to their Java
 * methods through JNI. Each override passes its id field, Java name and signature to one of three
 * helpers, which look up the method id on class_ref the first time and keep it in that field. A
 * plain Reader makes an ordinary virtual call. For a managed subclass, the ThresholdClass
 * implementation is called non-virtually, so the call does not go back into the subclass's Java
 * override.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled
{
	/// <summary>
	/// The Reader barcode setters, RFID block operations and first RFID getters (their id_ fields stand
	/// in Reader.cs): a virtual JNI call for a plain Reader, a non-virtual one for a managed subclass.
	/// </summary>
	public partial class Reader
	{
		unsafe int InvokeInt (ref IntPtr id, string name, string signature, params JValue[] args)
		{
			// The id is cached through the ref parameter, so each method's id field is filled on
			// its first call only.
			if (id == IntPtr.Zero)
				id = JNIEnv.GetMethodID (class_ref, name, signature);
			// The array is pinned so the pointer stays valid during the call; for the no-argument
			// getters the array is empty and the pointer is null.
			fixed (JValue* __args = args) {
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id, __args);
				// In the subclass path the method id on ThresholdClass is looked up again on every
				// call and is not cached.
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, name, signature), __args);
			}
		}

		string InvokeString (ref IntPtr id, string name)
		{
			if (id == IntPtr.Zero)
				id = JNIEnv.GetMethodID (class_ref, name, "()Ljava/lang/String;");
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id), JniHandleOwnership.TransferLocalRef);
			return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, name, "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		int InvokeWithString (ref IntPtr id, string name, string signature, int p0, int p1, object p2, string p3)
		{
			// p2 is typed object so one helper serves both the block operations that take an int
			// as the third argument and RF_BlockWrite, which takes a string there; an int gives an
			// int JValue, a string a new Java string, and anything else a zero handle.
			IntPtr native_p2 = p2 is string s2 ? JNIEnv.NewString (s2) : IntPtr.Zero;
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				return InvokeInt (ref id, name, signature, new JValue (p0), new JValue (p1), p2 is int i2 ? new JValue (i2) : new JValue (native_p2), new JValue (native_p3));
			} finally {
				// Both local references are released in finally, even if the Java call throws;
				// native_p2 is zero when p2 was an int.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		[Register ("BC_SetBarcodeMultiScan", "(I)I", "")]
		public override int BC_SetBarcodeMultiScan (int p0) => InvokeInt (ref id_BC_SetBarcodeMultiScan_I, "BC_SetBarcodeMultiScan", "(I)I", new JValue (p0));

		[Register ("BC_SetBarcodeMultiScanNumber", "(I)I", "")]
		public override int BC_SetBarcodeMultiScanNumber (int p0) => InvokeInt (ref id_BC_SetBarcodeMultiScanNumber_I, "BC_SetBarcodeMultiScanNumber", "(I)I", new JValue (p0));

		[Register ("BC_SetBarcodeMultiScanType", "(I)I", "")]
		public override int BC_SetBarcodeMultiScanType (int p0) => InvokeInt (ref id_BC_SetBarcodeMultiScanType_I, "BC_SetBarcodeMultiScanType", "(I)I", new JValue (p0));

		[Register ("BC_SetBarcodeTriggerMode", "(I)I", "")]
		public override int BC_SetBarcodeTriggerMode (int p0) => InvokeInt (ref id_BC_SetBarcodeTriggerMode_I, "BC_SetBarcodeTriggerMode", "(I)I", new JValue (p0));

		/// <summary>
		/// The bool is passed as a JNI boolean, matching the Z in the signature.
		/// </summary>
		[Register ("BC_SetTriggerState", "(Z)I", "")]
		public override int BC_SetTriggerState (bool p0) => InvokeInt (ref id_BC_SetTriggerState_Z, "BC_SetTriggerState", "(Z)I", new JValue (p0));

		/// <summary>
		/// All three block operations share InvokeWithString, which converts the string arguments
		/// to Java strings and releases them.
		/// </summary>
		[Register ("RF_BlockErase", "(IIILjava/lang/String;)I", "")]
		public override int RF_BlockErase (int p0, int p1, int p2, string p3) => InvokeWithString (ref id_RF_BlockErase_IIILjava_lang_String_, "RF_BlockErase", "(IIILjava/lang/String;)I", p0, p1, p2, p3);

		[Register ("RF_BlockPermalock", "(IIILjava/lang/String;)I", "")]
		public override int RF_BlockPermalock (int p0, int p1, int p2, string p3) => InvokeWithString (ref id_RF_BlockPermalock_IIILjava_lang_String_, "RF_BlockPermalock", "(IIILjava/lang/String;)I", p0, p1, p2, p3);

		[Register ("RF_BlockWrite", "(IILjava/lang/String;Ljava/lang/String;)I", "")]
		public override int RF_BlockWrite (int p0, int p1, string p2, string p3) => InvokeWithString (ref id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_, "RF_BlockWrite", "(IILjava/lang/String;Ljava/lang/String;)I", p0, p1, p2, p3);

		/// <summary>
		/// The no-argument int getters pass no JValues, only the "()I" signature.
		/// </summary>
		[Register ("RF_GetAccessTimeout", "()I", "")]
		public override int RF_GetAccessTimeout () => InvokeInt (ref id_RF_GetAccessTimeout, "RF_GetAccessTimeout", "()I");

		/// <summary>
		/// String getters always use the "()Ljava/lang/String;" signature inside InvokeString.
		/// </summary>
		[Register ("RF_GetAvailableRegionAtThisDevice", "()Ljava/lang/String;", "")]
		public override string RF_GetAvailableRegionAtThisDevice () => InvokeString (ref id_RF_GetAvailableRegionAtThisDevice, "RF_GetAvailableRegionAtThisDevice");

		[Register ("RF_GetDutyCycle", "()I", "")]
		public override int RF_GetDutyCycle () => InvokeInt (ref id_RF_GetDutyCycle, "RF_GetDutyCycle", "()I");

		[Register ("RF_GetDwelltime", "()I", "")]
		public override int RF_GetDwelltime () => InvokeInt (ref id_RF_GetDwelltime, "RF_GetDwelltime", "()I");

		[Register ("RF_GetInventorySessionTarget", "()I", "")]
		public override int RF_GetInventorySessionTarget () => InvokeInt (ref id_RF_GetInventorySessionTarget, "RF_GetInventorySessionTarget", "()I");

		[Register ("RF_GetLibVersion", "()Ljava/lang/String;", "")]
		public override string RF_GetLibVersion () => InvokeString (ref id_RF_GetLibVersion, "RF_GetLibVersion");

		[Register ("RF_GetMaxSingulationControl", "()I", "")]
		public override int RF_GetMaxSingulationControl () => InvokeInt (ref id_RF_GetMaxSingulationControl, "RF_GetMaxSingulationControl", "()I");

		[Register ("RF_GetMinSingulationControl", "()I", "")]
		public override int RF_GetMinSingulationControl () => InvokeInt (ref id_RF_GetMinSingulationControl, "RF_GetMinSingulationControl", "()I");

		[Register ("RF_GetRFIDVersion", "()Ljava/lang/String;", "")]
		public override string RF_GetRFIDVersion () => InvokeString (ref id_RF_GetRFIDVersion, "RF_GetRFIDVersion");
	}
}
