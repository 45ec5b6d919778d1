/*
 * Connects the barcode-scanner and device methods of a Java reader class to the managed BTReader,
 * so that C# callers and Java callers reach the same implementation. Each Java method is covered
 * by three members. A static Get…Handler lazily builds and caches a delegate. A static n_…
 * callback resolves the managed peer from the JNI handle and calls the managed override. A public
 * override calls into Java. Every override looks up its JNI method ID once and reuses it, packs
 * arguments into a stack-allocated JValue array, and makes a virtual call when the runtime type is
 * exactly ThresholdType, otherwise a non-virtual call on ThresholdClass. Strings and byte arrays
 * are converted between managed and JNI references, and local references made for arguments are
 * released after the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Cydevik.Sled {
	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {

		/// <summary>
		/// Handler getter named by the Register attribute on SB_EnableAim; builds the delegate only
		/// on the first call and returns the cached instance after that, and its Func&lt;IntPtr,
		/// IntPtr, bool, int&gt; shape matches the descriptor "(Z)I" preceded by the JNI
		/// environment and this pointers.
		/// </summary>
		static Delegate GetSB_EnableAim_ZHandler ()
		{
			// The null check makes the delegate a lazily created singleton stored in
			// cb_SB_EnableAim_Z, so the same instance is handed out on every later request.
			if (cb_SB_EnableAim_Z == null)
				cb_SB_EnableAim_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableAim_Z);
			return cb_SB_EnableAim_Z;
		}

		/// <summary>
		/// Called from Java; GetObject finds the BTReader peer for native__this with DoNotTransfer,
		/// so the caller's handle is neither owned nor freed here, and the virtual SB_EnableAim
		/// call lets a managed subclass override take effect.
		/// </summary>
		static int n_SB_EnableAim_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_EnableAim (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Ties this override to the Java method SB_EnableAim with signature "(Z)I" (boolean in,
		/// int out) and to the handler getter above.
		/// </summary>
		[Register ("SB_EnableAim", "(Z)I", "GetSB_EnableAim_ZHandler")]
		public override unsafe int SB_EnableAim (bool p0)
		{
			// The method ID is resolved against class_ref on the first call only and kept in the
			// static field; a zero value means it has not been looked up yet.
			if (id_SB_EnableAim_Z == IntPtr.Zero)
				id_SB_EnableAim_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableAim", "(Z)I");
			// One slot is enough for the single boolean argument; the stack memory lasts only for
			// this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			// When the object is exactly ThresholdType a plain virtual call is enough. For a
			// managed subclass the Java side may route the method back into managed code, so a
			// virtual call from here could loop; the non-virtual call on ThresholdClass goes
			// straight to the Java implementation. That path looks up its method ID on every call
			// instead of using the cached one.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_EnableAim_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableAim", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Same lazy caching scheme as the SB_EnableAim handler, here for SB_EnableBarcodeScanner;
		/// the cached delegate lives in cb_SB_EnableBarcodeScanner_Z.
		/// </summary>
		static Delegate GetSB_EnableBarcodeScanner_ZHandler ()
		{
			if (cb_SB_EnableBarcodeScanner_Z == null)
				cb_SB_EnableBarcodeScanner_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableBarcodeScanner_Z);
			return cb_SB_EnableBarcodeScanner_Z;
		}

		/// <summary>
		/// Java-to-managed bridge for SB_EnableBarcodeScanner; the boolean arrives already
		/// marshalled and is passed through unchanged.
		/// </summary>
		static int n_SB_EnableBarcodeScanner_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_EnableBarcodeScanner (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_EnableBarcodeScanner "(Z)I"; the int result is whatever the Java method
		/// returns and is not interpreted here.
		/// </summary>
		[Register ("SB_EnableBarcodeScanner", "(Z)I", "GetSB_EnableBarcodeScanner_ZHandler")]
		public override unsafe int SB_EnableBarcodeScanner (bool p0)
		{
			if (id_SB_EnableBarcodeScanner_Z == IntPtr.Zero)
				id_SB_EnableBarcodeScanner_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeScanner", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			// Same dispatch rule as in SB_EnableAim: virtual call for the exact bound type,
			// non-virtual call on ThresholdClass for subclasses.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_EnableBarcodeScanner_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableBarcodeScanner", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Delegate factory for the SB_EnableBarcodeSound callback, created once and reused.
		/// </summary>
		static Delegate GetSB_EnableBarcodeSound_ZHandler ()
		{
			if (cb_SB_EnableBarcodeSound_Z == null)
				cb_SB_EnableBarcodeSound_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableBarcodeSound_Z);
			return cb_SB_EnableBarcodeSound_Z;
		}

		static int n_SB_EnableBarcodeSound_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_EnableBarcodeSound (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_EnableBarcodeSound with one boolean argument and an int result.
		/// </summary>
		[Register ("SB_EnableBarcodeSound", "(Z)I", "GetSB_EnableBarcodeSound_ZHandler")]
		public override unsafe int SB_EnableBarcodeSound (bool p0)
		{
			if (id_SB_EnableBarcodeSound_Z == IntPtr.Zero)
				id_SB_EnableBarcodeSound_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeSound", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_EnableBarcodeSound_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableBarcodeSound", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for the one-argument SB_EnableIllumination overload; it is kept apart from the
		/// two-argument overload below by its own field and by the "_Z" suffix that encodes the
		/// signature.
		/// </summary>
		static Delegate GetSB_EnableIllumination_ZHandler ()
		{
			if (cb_SB_EnableIllumination_Z == null)
				cb_SB_EnableIllumination_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableIllumination_Z);
			return cb_SB_EnableIllumination_Z;
		}

		static int n_SB_EnableIllumination_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_EnableIllumination (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// One of two SB_EnableIllumination overloads; the JNI signature "(Z)I" keeps it apart from
		/// the "(Z[B)I" version, which has its own cached method ID.
		/// </summary>
		[Register ("SB_EnableIllumination", "(Z)I", "GetSB_EnableIllumination_ZHandler")]
		public override unsafe int SB_EnableIllumination (bool p0)
		{
			if (id_SB_EnableIllumination_Z == IntPtr.Zero)
				id_SB_EnableIllumination_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_EnableIllumination_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableIllumination", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for the SB_EnableIllumination overload that also takes a byte array; the extra
		/// IntPtr in the delegate shape carries the Java array reference.
		/// </summary>
		static Delegate GetSB_EnableIllumination_ZarrayBHandler ()
		{
			if (cb_SB_EnableIllumination_ZarrayB == null)
				cb_SB_EnableIllumination_ZarrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr, int>) n_SB_EnableIllumination_ZarrayB);
			return cb_SB_EnableIllumination_ZarrayB;
		}

		/// <summary>
		/// Java-to-managed bridge with an array argument; the Java byte[] is copied into a new
		/// managed array, the managed override runs, and the possibly changed contents are copied
		/// back into the Java array so in-place edits reach the Java caller.
		/// </summary>
		static int n_SB_EnableIllumination_ZarrayB (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// With DoNotTransfer the Java array reference stays owned by the calling Java frame
			// and is not released here.
			byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SB_EnableIllumination (p0, p1);
			// The copy-back is skipped when no managed array was produced, so a null Java argument
			// passes through without a write.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_EnableIllumination "(Z[B)I", boolean plus byte array, int result.
		/// </summary>
		[Register ("SB_EnableIllumination", "(Z[B)I", "GetSB_EnableIllumination_ZarrayBHandler")]
		public override unsafe int SB_EnableIllumination (bool p0, byte[] p1)
		{
			if (id_SB_EnableIllumination_ZarrayB == IntPtr.Zero)
				id_SB_EnableIllumination_ZarrayB = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z[B)I");
			// Creates a Java array holding a copy of p1; the Java side works on this copy, not on
			// the managed array itself.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				// Two slots, in the same order as the signature: the boolean first, then the array
				// reference.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_SB_EnableIllumination_ZarrayB, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableIllumination", "(Z[B)I"), __args);
				return __ret;
			} finally {
				// Both the copy-back and the release depend on p1, so nothing is copied or deleted
				// when no array was passed.
				if (p1 != null) {
					// Writes the Java array's contents back into p1, so changes made by the Java
					// method, such as filling a buffer, are visible to the C# caller after return.
					JNIEnv.CopyArray (native_p1, p1);
					// The local reference from NewArray is released once the data is copied back;
					// without this, repeated calls would keep adding to the thread's JNI local
					// reference table.
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Handler getter for SB_GetBarcodePresetValue; the IntPtr return in the delegate shape
		/// stands for the Java String result.
		/// </summary>
		static Delegate GetSB_GetBarcodePresetValue_IHandler ()
		{
			if (cb_SB_GetBarcodePresetValue_I == null)
				cb_SB_GetBarcodePresetValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SB_GetBarcodePresetValue_I);
			return cb_SB_GetBarcodePresetValue_I;
		}

		/// <summary>
		/// The managed string result is turned into a new Java string reference by NewString and
		/// returned to the Java caller.
		/// </summary>
		static IntPtr n_SB_GetBarcodePresetValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_GetBarcodePresetValue (p0));
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_GetBarcodePresetValue, which takes an int and returns a
		/// java.lang.String.
		/// </summary>
		[Register ("SB_GetBarcodePresetValue", "(I)Ljava/lang/String;", "GetSB_GetBarcodePresetValue_IHandler")]
		public override unsafe string SB_GetBarcodePresetValue (int p0)
		{
			if (id_SB_GetBarcodePresetValue_I == IntPtr.Zero)
				id_SB_GetBarcodePresetValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodePresetValue", "(I)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The JNI call returns a local string reference; GetString with TransferLocalRef reads
			// it into a managed string and takes over the reference, so no separate DeleteLocalRef
			// is needed.
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SB_GetBarcodePresetValue_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodePresetValue", "(I)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Handler for the argument-free SB_GetBarcodeSoundState; the delegate carries only the
		/// environment and this pointers.
		/// </summary>
		static Delegate GetSB_GetBarcodeSoundStateHandler ()
		{
			if (cb_SB_GetBarcodeSoundState == null)
				cb_SB_GetBarcodeSoundState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_GetBarcodeSoundState);
			return cb_SB_GetBarcodeSoundState;
		}

		static int n_SB_GetBarcodeSoundState (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_GetBarcodeSoundState ();
		}

#pragma warning disable 0169
		/// <summary>
		/// No arguments, so this override needs no JValue array and, unlike the ones with
		/// arguments, is not declared unsafe.
		/// </summary>
		[Register ("SB_GetBarcodeSoundState", "()I", "GetSB_GetBarcodeSoundStateHandler")]
		public override int SB_GetBarcodeSoundState ()
		{
			if (id_SB_GetBarcodeSoundState == IntPtr.Zero)
				id_SB_GetBarcodeSoundState = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeSoundState", "()I");
			// The call overloads without an argument array are used because the signature "()I"
			// takes no parameters.
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_GetBarcodeSoundState);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodeSoundState", "()I"));
			return __ret;
		}

		/// <summary>
		/// Lazily cached handler for SB_GetBarcodeTriggerMode, following the same pattern as the
		/// other getters.
		/// </summary>
		static Delegate GetSB_GetBarcodeTriggerModeHandler ()
		{
			if (cb_SB_GetBarcodeTriggerMode == null)
				cb_SB_GetBarcodeTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_GetBarcodeTriggerMode);
			return cb_SB_GetBarcodeTriggerMode;
		}

		static int n_SB_GetBarcodeTriggerMode (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_GetBarcodeTriggerMode ();
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_GetBarcodeTriggerMode "()I"; it pairs with SB_SetBarcodeTriggerMode
		/// below, which takes an int.
		/// </summary>
		[Register ("SB_GetBarcodeTriggerMode", "()I", "GetSB_GetBarcodeTriggerModeHandler")]
		public override int SB_GetBarcodeTriggerMode ()
		{
			if (id_SB_GetBarcodeTriggerMode == IntPtr.Zero)
				id_SB_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeTriggerMode", "()I");
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_GetBarcodeTriggerMode);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodeTriggerMode", "()I"));
			return __ret;
		}

		/// <summary>
		/// Handler getter for SB_GetParamValue, an int-to-int method.
		/// </summary>
		static Delegate GetSB_GetParamValue_IHandler ()
		{
			if (cb_SB_GetParamValue_I == null)
				cb_SB_GetParamValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SB_GetParamValue_I);
			return cb_SB_GetParamValue_I;
		}

		static int n_SB_GetParamValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_GetParamValue (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_GetParamValue "(I)I"; the int argument is passed to Java unchanged and
		/// the int result is returned unchanged.
		/// </summary>
		[Register ("SB_GetParamValue", "(I)I", "GetSB_GetParamValue_IHandler")]
		public override unsafe int SB_GetParamValue (int p0)
		{
			if (id_SB_GetParamValue_I == IntPtr.Zero)
				id_SB_GetParamValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetParamValue", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_GetParamValue_I, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetParamValue", "(I)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for SB_GetRevision, whose Java String return is again carried as an IntPtr.
		/// </summary>
		static Delegate GetSB_GetRevisionHandler ()
		{
			if (cb_SB_GetRevision == null)
				cb_SB_GetRevision = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SB_GetRevision);
			return cb_SB_GetRevision;
		}

		/// <summary>
		/// Converts the managed revision string into a new Java string reference for the Java
		/// caller.
		/// </summary>
		static IntPtr n_SB_GetRevision (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_GetRevision ());
		}

#pragma warning disable 0169
		/// <summary>
		/// Argument-free string getter; the returned local reference is consumed by GetString with
		/// TransferLocalRef.
		/// </summary>
		[Register ("SB_GetRevision", "()Ljava/lang/String;", "GetSB_GetRevisionHandler")]
		public override string SB_GetRevision ()
		{
			if (id_SB_GetRevision == IntPtr.Zero)
				id_SB_GetRevision = JNIEnv.GetMethodID (class_ref, "SB_GetRevision", "()Ljava/lang/String;");
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SB_GetRevision), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetRevision", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Handler for SB_ResetBarcodeConfiguration, an argument-free method with an int result.
		/// </summary>
		static Delegate GetSB_ResetBarcodeConfigurationHandler ()
		{
			if (cb_SB_ResetBarcodeConfiguration == null)
				cb_SB_ResetBarcodeConfiguration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_ResetBarcodeConfiguration);
			return cb_SB_ResetBarcodeConfiguration;
		}

		static int n_SB_ResetBarcodeConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_ResetBarcodeConfiguration ();
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_ResetBarcodeConfiguration "()I"; the int result is passed through as
		/// the Java method returns it.
		/// </summary>
		[Register ("SB_ResetBarcodeConfiguration", "()I", "GetSB_ResetBarcodeConfigurationHandler")]
		public override int SB_ResetBarcodeConfiguration ()
		{
			if (id_SB_ResetBarcodeConfiguration == IntPtr.Zero)
				id_SB_ResetBarcodeConfiguration = JNIEnv.GetMethodID (class_ref, "SB_ResetBarcodeConfiguration", "()I");
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_ResetBarcodeConfiguration);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_ResetBarcodeConfiguration", "()I"));
			return __ret;
		}

		/// <summary>
		/// Handler for SB_SetBarcodePresetValue; the field and method names encode the signature
		/// int plus java.lang.String.
		/// </summary>
		static Delegate GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler ()
		{
			if (cb_SB_SetBarcodePresetValue_ILjava_lang_String_ == null)
				cb_SB_SetBarcodePresetValue_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, int>) n_SB_SetBarcodePresetValue_ILjava_lang_String_);
			return cb_SB_SetBarcodePresetValue_ILjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge that turns the incoming Java string into a managed string before
		/// calling the override.
		/// </summary>
		static int n_SB_SetBarcodePresetValue_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the string reference to the calling Java frame, so it is only
			// read here, not deleted.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SB_SetBarcodePresetValue (p0, p1);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_SetBarcodePresetValue "(ILjava/lang/String;)I"; it pairs with
		/// SB_GetBarcodePresetValue, which uses the same int argument.
		/// </summary>
		[Register ("SB_SetBarcodePresetValue", "(ILjava/lang/String;)I", "GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler")]
		public override unsafe int SB_SetBarcodePresetValue (int p0, string p1)
		{
			if (id_SB_SetBarcodePresetValue_ILjava_lang_String_ == IntPtr.Zero)
				id_SB_SetBarcodePresetValue_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SB_SetBarcodePresetValue", "(ILjava/lang/String;)I");
			// Makes a Java string local reference from p1 for the call; it is released in the
			// finally block below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two slots in signature order: the int first, then the string reference.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_SB_SetBarcodePresetValue_ILjava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_SetBarcodePresetValue", "(ILjava/lang/String;)I"), __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Handler for SB_SetBarcodeTriggerMode, an int-to-int method.
		/// </summary>
		static Delegate GetSB_SetBarcodeTriggerMode_IHandler ()
		{
			if (cb_SB_SetBarcodeTriggerMode_I == null)
				cb_SB_SetBarcodeTriggerMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SB_SetBarcodeTriggerMode_I);
			return cb_SB_SetBarcodeTriggerMode_I;
		}

		static int n_SB_SetBarcodeTriggerMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_SetBarcodeTriggerMode (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_SetBarcodeTriggerMode "(I)I"; the mode value is passed to Java as
		/// given.
		/// </summary>
		[Register ("SB_SetBarcodeTriggerMode", "(I)I", "GetSB_SetBarcodeTriggerMode_IHandler")]
		public override unsafe int SB_SetBarcodeTriggerMode (int p0)
		{
			if (id_SB_SetBarcodeTriggerMode_I == IntPtr.Zero)
				id_SB_SetBarcodeTriggerMode_I = JNIEnv.GetMethodID (class_ref, "SB_SetBarcodeTriggerMode", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_SetBarcodeTriggerMode_I, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_SetBarcodeTriggerMode", "(I)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for SB_SetParamValue, whose delegate takes two ints after the environment and
		/// this pointers.
		/// </summary>
		static Delegate GetSB_SetParamValue_IIHandler ()
		{
			if (cb_SB_SetParamValue_II == null)
				cb_SB_SetParamValue_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int>) n_SB_SetParamValue_II);
			return cb_SB_SetParamValue_II;
		}

		static int n_SB_SetParamValue_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_SetParamValue (p0, p1);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_SetParamValue "(II)I"; it pairs with SB_GetParamValue, which takes the
		/// same first int.
		/// </summary>
		[Register ("SB_SetParamValue", "(II)I", "GetSB_SetParamValue_IIHandler")]
		public override unsafe int SB_SetParamValue (int p0, int p1)
		{
			if (id_SB_SetParamValue_II == IntPtr.Zero)
				id_SB_SetParamValue_II = JNIEnv.GetMethodID (class_ref, "SB_SetParamValue", "(II)I");
			// Two int slots filled in the order p0 then p1, matching "(II)".
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_SetParamValue_II, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_SetParamValue", "(II)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for SB_StartScan with one boolean argument.
		/// </summary>
		static Delegate GetSB_StartScan_ZHandler ()
		{
			if (cb_SB_StartScan_Z == null)
				cb_SB_StartScan_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_StartScan_Z);
			return cb_SB_StartScan_Z;
		}

		static int n_SB_StartScan_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_StartScan (p0);
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SB_StartScan "(Z)I"; the boolean goes to Java unchanged and the int result
		/// is returned as is.
		/// </summary>
		[Register ("SB_StartScan", "(Z)I", "GetSB_StartScan_ZHandler")]
		public override unsafe int SB_StartScan (bool p0)
		{
			if (id_SB_StartScan_Z == IntPtr.Zero)
				id_SB_StartScan_Z = JNIEnv.GetMethodID (class_ref, "SB_StartScan", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SB_StartScan_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_StartScan", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for SD_Close, the first of the device-level methods here; its delegate returns
		/// bool rather than int.
		/// </summary>
		static Delegate GetSD_CloseHandler ()
		{
			if (cb_SD_Close == null)
				cb_SD_Close = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SD_Close);
			return cb_SD_Close;
		}

		/// <summary>
		/// Returns the managed SD_Close result straight to the Java caller as a boolean.
		/// </summary>
		static bool n_SD_Close (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_Close ();
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SD_Close "()Z"; the Z return type is why the boolean call overloads are
		/// used below.
		/// </summary>
		[Register ("SD_Close", "()Z", "GetSD_CloseHandler")]
		public override bool SD_Close ()
		{
			if (id_SD_Close == IntPtr.Zero)
				id_SD_Close = JNIEnv.GetMethodID (class_ref, "SD_Close", "()Z");
			bool __ret;
			// CallBooleanMethod and CallNonvirtualBooleanMethod follow the same dispatch rule as
			// the int methods.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_SD_Close);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_Close", "()Z"));
			return __ret;
		}

		/// <summary>
		/// Handler for SD_GetAutoSleepTimeout, an argument-free int getter.
		/// </summary>
		static Delegate GetSD_GetAutoSleepTimeoutHandler ()
		{
			if (cb_SD_GetAutoSleepTimeout == null)
				cb_SD_GetAutoSleepTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetAutoSleepTimeout);
			return cb_SD_GetAutoSleepTimeout;
		}

		static int n_SD_GetAutoSleepTimeout (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetAutoSleepTimeout ();
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SD_GetAutoSleepTimeout "()I"; no unit or range is applied to the value
		/// here.
		/// </summary>
		[Register ("SD_GetAutoSleepTimeout", "()I", "GetSD_GetAutoSleepTimeoutHandler")]
		public override int SD_GetAutoSleepTimeout ()
		{
			if (id_SD_GetAutoSleepTimeout == IntPtr.Zero)
				id_SD_GetAutoSleepTimeout = JNIEnv.GetMethodID (class_ref, "SD_GetAutoSleepTimeout", "()I");
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_SD_GetAutoSleepTimeout);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetAutoSleepTimeout", "()I"));
			return __ret;
		}

		/// <summary>
		/// Handler for SD_GetBTName; its IntPtr return carries the Java String.
		/// </summary>
		static Delegate GetSD_GetBTNameHandler ()
		{
			if (cb_SD_GetBTName == null)
				cb_SD_GetBTName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SD_GetBTName);
			return cb_SD_GetBTName;
		}

		static IntPtr n_SD_GetBTName (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBTName ());
		}

#pragma warning disable 0169
		/// <summary>
		/// Bound to Java SD_GetBTName "()Ljava/lang/String;"; the returned local reference is
		/// turned into a managed string and released by GetString.
		/// </summary>
		[Register ("SD_GetBTName", "()Ljava/lang/String;", "GetSD_GetBTNameHandler")]
		public override string SD_GetBTName ()
		{
			if (id_SD_GetBTName == IntPtr.Zero)
				id_SD_GetBTName = JNIEnv.GetMethodID (class_ref, "SD_GetBTName", "()Ljava/lang/String;");
			string __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SD_GetBTName), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBTName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Lazily builds and caches the delegate for the SD_GetBTVersion callback, whose IntPtr
		/// result carries a Java string reference.
		/// </summary>
		static Delegate GetSD_GetBTVersionHandler ()
		{
			if (cb_SD_GetBTVersion == null)
				cb_SD_GetBTVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SD_GetBTVersion);
			return cb_SD_GetBTVersion;
		}

	}
}
