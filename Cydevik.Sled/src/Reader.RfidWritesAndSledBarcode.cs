/*
 * Binds Java Reader methods, the RF_ write calls and the SB_ calls, to C# overrides through JNI in
 * both directions. Each public override caches its Java method ID in a static id_ field and packs
 * its arguments into a stack JValue array. It then calls into Java, and frees any local references
 * it created in a finally block. Each static n_ method is the reverse path: Java calls it through
 * a delegate, it finds the managed Reader for the Java handle, converts the arguments and runs the
 * managed override. The Get...Handler methods build those delegates once and keep them in static
 * cb_ fields; each Register attribute names the handler that supplies its delegate.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Cydevik.Sled
{
	public partial class Reader : AbstractReader, ISerialManager
	{
		/// <summary>
		/// Java enters here when a call to RF_WriteAccessPassword must reach the managed override.
		/// The handles are borrowed from the Java caller, which is why every conversion uses
		/// DoNotTransfer and nothing here frees them.
		/// </summary>
		static int n_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			// Resolves the managed Reader wrapping the Java object; DoNotTransfer leaves the
			// caller's reference untouched.
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java strings arrive as handles and are copied into managed strings before the
			// override runs.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The int result goes back to Java unchanged.
			return __this.RF_WriteAccessPassword (p0, p1, p2);
		}

		/// <summary>
		/// Register pairs the Java name with its JNI signature, two strings and a boolean in and an
		/// int out, and with the name of the handler method that supplies the callback delegate for
		/// the n_ method above.
		/// </summary>
		[Register ("RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_WriteAccessPassword (string p0, string p1, bool p2)
		{
			// The method ID is looked up once and kept in a static field; IntPtr.Zero means it has
			// not been looked up yet, so later calls skip the lookup.
			if (id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
			// Each NewString creates a Java local reference; both are released in the finally
			// block, so they are freed even when the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// The stack array lives only for this call. Slot order must match the signature:
				// slots 0 and 1 hold the string handles, slot 2 the boolean.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
			int __ret;
			// If the object's runtime type is exactly the bound type, a normal virtual Java call
			// is made. For a managed subclass the call is nonvirtual on ThresholdClass, so Java
			// runs its own implementation instead of dispatching back through n_ into the override
			// and recursing. This branch looks up the method ID on every call instead of using the
			// cached one.
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
			// Returning from inside try still runs the finally block before the caller gets the
			// value.
			return __ret;
			} finally {
				// Only the two local references made above are deleted; Handle and the cached ID
				// stay valid.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Creates the callback delegate on first request and keeps it in a static field. The same
		/// delegate is then reused and stays referenced for as long as Java may call through it.
		/// </summary>
		static Delegate GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			// A null field means the delegate has not been created yet.
			if (cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Same reverse path as the access-password callback: borrow the handles, convert both
		/// strings, run the managed override.
		/// </summary>
		static int n_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Dispatch goes through the virtual managed method, so a subclass override runs here.
			return __this.RF_WriteKillPassword (p0, p1, p2);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='RF_WriteKillPassword' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_WriteKillPassword (string p0, string p1, bool p2)
		{
			// Cached the same way as the other IDs, under its own static field.
			if (id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
			// Both local string references are released in the finally block below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Three slots in signature order: two string handles, then the boolean.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
			int __ret;
			// Subclass instances take the nonvirtual path so the call does not loop back into
			// managed code.
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
			return __ret;
			} finally {
				// Released in the same order they were created; the order does not matter for
				// correctness.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// The delegate type lists the JNI environment, the object handle, an int, two string
		/// handles and a boolean, and returns an int, matching the Java signature.
		/// </summary>
		static Delegate GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler ()
		{
			if (cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, bool, int>) n_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z);
			return cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
		}

		/// <summary>
		/// p0 is a primitive int and passes through as is; only p1 and p2 need string conversion.
		/// </summary>
		static int n_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			// The arguments keep the Java order, so p0 stays first.
			return __this.RF_WriteTagID (p0, p1, p2, p3);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='RF_WriteTagID' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
		[Register ("RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_WriteTagID (int p0, string p1, string p2, bool p3)
		{
			// The ID is resolved against class_ref, the bound Java class.
			if (id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I");
			// The int p0 needs no Java reference; only the two strings create local references.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Four slots in signature order: "(ILjava/lang/String;Ljava/lang/String;Z)I" puts
				// the int at 0, the strings at 1 and 2 and the boolean at 3.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (p3);
			int __ret;
			// The nonvirtual path needs the full signature again for its lookup on ThresholdClass.
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I"), __args);
			return __ret;
			} finally {
				// p1 and p2 are freed here; p0 has nothing to free.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Starts the one-boolean pattern that the next SB_ methods repeat: handler, callback,
		/// override.
		/// </summary>
		static Delegate GetSB_EnableAim_ZHandler ()
		{
			if (cb_SB_EnableAim_Z == null)
				cb_SB_EnableAim_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableAim_Z);
			return cb_SB_EnableAim_Z;
		}

		/// <summary>
		/// A boolean needs no conversion, so only the Reader is resolved.
		/// </summary>
		static int n_SB_EnableAim_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_EnableAim (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_EnableAim' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SB_EnableAim", "(Z)I", "GetSB_EnableAim_ZHandler")]
		public override unsafe int SB_EnableAim (bool p0)
		{
			// Lazy lookup as above, under the SB_EnableAim ID field.
			if (id_SB_EnableAim_Z == IntPtr.Zero)
				id_SB_EnableAim_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableAim", "(Z)I");
			// No references are created, so no try/finally is needed.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			// Same virtual-versus-nonvirtual choice as the RF_ methods.
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_EnableAim_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableAim", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// One-boolean handler, same pattern as SB_EnableAim.
		/// </summary>
		static Delegate GetSB_EnableBarcodeScanner_ZHandler ()
		{
			if (cb_SB_EnableBarcodeScanner_Z == null)
				cb_SB_EnableBarcodeScanner_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableBarcodeScanner_Z);
			return cb_SB_EnableBarcodeScanner_Z;
		}

		/// <summary>
		/// Runs the managed override for a Java-side call.
		/// </summary>
		static int n_SB_EnableBarcodeScanner_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_EnableBarcodeScanner (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_EnableBarcodeScanner' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SB_EnableBarcodeScanner", "(Z)I", "GetSB_EnableBarcodeScanner_ZHandler")]
		public override unsafe int SB_EnableBarcodeScanner (bool p0)
		{
			// Cached method ID, looked up at most once on the virtual path.
			if (id_SB_EnableBarcodeScanner_Z == IntPtr.Zero)
				id_SB_EnableBarcodeScanner_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeScanner", "(Z)I");
			// A single slot holds the boolean.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_EnableBarcodeScanner_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableBarcodeScanner", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// One-boolean handler, same pattern.
		/// </summary>
		static Delegate GetSB_EnableBarcodeSound_ZHandler ()
		{
			if (cb_SB_EnableBarcodeSound_Z == null)
				cb_SB_EnableBarcodeSound_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableBarcodeSound_Z);
			return cb_SB_EnableBarcodeSound_Z;
		}

		/// <summary>
		/// Forwards the boolean to the managed override.
		/// </summary>
		static int n_SB_EnableBarcodeSound_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_EnableBarcodeSound (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_EnableBarcodeSound' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SB_EnableBarcodeSound", "(Z)I", "GetSB_EnableBarcodeSound_ZHandler")]
		public override unsafe int SB_EnableBarcodeSound (bool p0)
		{
			// Lazy method ID lookup.
			if (id_SB_EnableBarcodeSound_Z == IntPtr.Zero)
				id_SB_EnableBarcodeSound_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableBarcodeSound", "(Z)I");
			// A single boolean slot; nothing to free afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_EnableBarcodeSound_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableBarcodeSound", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// Handler for the one-argument overload; the byte-array overload below uses separate
		/// fields.
		/// </summary>
		static Delegate GetSB_EnableIllumination_ZHandler ()
		{
			if (cb_SB_EnableIllumination_Z == null)
				cb_SB_EnableIllumination_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_SB_EnableIllumination_Z);
			return cb_SB_EnableIllumination_Z;
		}

		/// <summary>
		/// Calls the one-argument overload explicitly.
		/// </summary>
		static int n_SB_EnableIllumination_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_EnableIllumination (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_EnableIllumination' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SB_EnableIllumination", "(Z)I", "GetSB_EnableIllumination_ZHandler")]
		public override unsafe int SB_EnableIllumination (bool p0)
		{
			// Its own ID field, because the JNI signature "(Z)I" differs from the overload's
			// "(Z[B)I".
			if (id_SB_EnableIllumination_Z == IntPtr.Zero)
				id_SB_EnableIllumination_Z = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_EnableIllumination_Z, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableIllumination", "(Z)I"), __args);
			return __ret;
		}

		/// <summary>
		/// The delegate carries the byte array as a handle, not as a managed array.
		/// </summary>
		static Delegate GetSB_EnableIllumination_ZarrayBHandler ()
		{
			if (cb_SB_EnableIllumination_ZarrayB == null)
				cb_SB_EnableIllumination_ZarrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr, int>) n_SB_EnableIllumination_ZarrayB);
			return cb_SB_EnableIllumination_ZarrayB;
		}

		/// <summary>
		/// Callback for the boolean-and-byte-array overload.
		/// </summary>
		static int n_SB_EnableIllumination_ZarrayB (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed byte array, so the override writes
			// only to that copy.
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SB_EnableIllumination (p0, p1);
			// Copies the managed array back into the Java array so the Java caller sees the
			// override's writes; skipped when no array came in.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_EnableIllumination' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='byte[]']]"
		[Register ("SB_EnableIllumination", "(Z[B)I", "GetSB_EnableIllumination_ZarrayBHandler")]
		public override unsafe int SB_EnableIllumination (bool p0, byte[] p1)
		{
			// Looked up under "(Z[B)I", so it cannot be confused with the one-argument overload.
			if (id_SB_EnableIllumination_ZarrayB == IntPtr.Zero)
				id_SB_EnableIllumination_ZarrayB = JNIEnv.GetMethodID (class_ref, "SB_EnableIllumination", "(Z[B)I");
			// NewArray copies p1 into a new Java array and returns a local reference to it.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The try ensures the copy-back and release happen even if the Java call throws.
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_EnableIllumination_ZarrayB, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_EnableIllumination", "(Z[B)I"), __args);
			return __ret;
			} finally {
				// p1 works as an in/out buffer: after the call the Java array is copied back, so
				// bytes written on the Java side show up in p1. The local reference is deleted
				// only inside this null check.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// The delegate returns an IntPtr because the Java method returns a String handle.
		/// </summary>
		static Delegate GetSB_GetBarcodePresetValue_IHandler ()
		{
			if (cb_SB_GetBarcodePresetValue_I == null)
				cb_SB_GetBarcodePresetValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SB_GetBarcodePresetValue_I);
			return cb_SB_GetBarcodePresetValue_I;
		}

		/// <summary>
		/// The returned string must cross back to Java as a handle.
		/// </summary>
		static IntPtr n_SB_GetBarcodePresetValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is wrapped in a new Java string, and that handle is the method's
			// return value to Java.
			return JNIEnv.NewString (__this.SB_GetBarcodePresetValue (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_GetBarcodePresetValue' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SB_GetBarcodePresetValue", "(I)Ljava/lang/String;", "GetSB_GetBarcodePresetValue_IHandler")]
		public override unsafe string SB_GetBarcodePresetValue (int p0)
		{
			// Signature "(I)Ljava/lang/String;": an int in, a String out.
			if (id_SB_GetBarcodePresetValue_I == IntPtr.Zero)
				id_SB_GetBarcodePresetValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodePresetValue", "(I)Ljava/lang/String;");
			// The int goes in slot 0; no references are created.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// TransferLocalRef hands the returned local reference to GetString, which reads the
			// string and releases the reference, so nothing is deleted by hand.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SB_GetBarcodePresetValue_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodePresetValue", "(I)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The delegate takes only the environment and the object handle, because the Java method
		/// has no arguments.
		/// </summary>
		static Delegate GetSB_GetBarcodeSoundStateHandler ()
		{
			if (cb_SB_GetBarcodeSoundState == null)
				cb_SB_GetBarcodeSoundState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_GetBarcodeSoundState);
			return cb_SB_GetBarcodeSoundState;
		}

		/// <summary>
		/// No arguments to convert, only the Reader.
		/// </summary>
		static int n_SB_GetBarcodeSoundState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_GetBarcodeSoundState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_GetBarcodeSoundState' and count(parameter)=0]"
		[Register ("SB_GetBarcodeSoundState", "()I", "GetSB_GetBarcodeSoundStateHandler")]
		public override int SB_GetBarcodeSoundState ()
		{
			// No arguments, so there is no JValue array and no unsafe block; the argument-less JNI
			// call overloads are used.
			if (id_SB_GetBarcodeSoundState == IntPtr.Zero)
				id_SB_GetBarcodeSoundState = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeSoundState", "()I");
			// Same dispatch choice, with no argument array.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_SB_GetBarcodeSoundState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodeSoundState", "()I"));
		}

		/// <summary>
		/// Argument-less handler, like SB_GetBarcodeSoundState.
		/// </summary>
		static Delegate GetSB_GetBarcodeTriggerModeHandler ()
		{
			if (cb_SB_GetBarcodeTriggerMode == null)
				cb_SB_GetBarcodeTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_GetBarcodeTriggerMode);
			return cb_SB_GetBarcodeTriggerMode;
		}

		/// <summary>
		/// Returns the managed override's int to Java unchanged.
		/// </summary>
		static int n_SB_GetBarcodeTriggerMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_GetBarcodeTriggerMode ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_GetBarcodeTriggerMode' and count(parameter)=0]"
		[Register ("SB_GetBarcodeTriggerMode", "()I", "GetSB_GetBarcodeTriggerModeHandler")]
		public override int SB_GetBarcodeTriggerMode ()
		{
			// Lazy ID lookup under the SB_GetBarcodeTriggerMode field.
			if (id_SB_GetBarcodeTriggerMode == IntPtr.Zero)
				id_SB_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "SB_GetBarcodeTriggerMode", "()I");
			// Virtual call for the exact type, nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_SB_GetBarcodeTriggerMode);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetBarcodeTriggerMode", "()I"));
		}

		/// <summary>
		/// The delegate takes one int argument and returns an int.
		/// </summary>
		static Delegate GetSB_GetParamValue_IHandler ()
		{
			if (cb_SB_GetParamValue_I == null)
				cb_SB_GetParamValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SB_GetParamValue_I);
			return cb_SB_GetParamValue_I;
		}

		/// <summary>
		/// The int argument passes through without conversion.
		/// </summary>
		static int n_SB_GetParamValue_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_GetParamValue (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_GetParamValue' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SB_GetParamValue", "(I)I", "GetSB_GetParamValue_IHandler")]
		public override unsafe int SB_GetParamValue (int p0)
		{
			// Signature "(I)I": an int in, an int out.
			if (id_SB_GetParamValue_I == IntPtr.Zero)
				id_SB_GetParamValue_I = JNIEnv.GetMethodID (class_ref, "SB_GetParamValue", "(I)I");
			// One int slot; nothing to release afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_GetParamValue_I, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetParamValue", "(I)I"), __args);
			return __ret;
		}

		/// <summary>
		/// The delegate returns an IntPtr for the Java String result.
		/// </summary>
		static Delegate GetSB_GetRevisionHandler ()
		{
			if (cb_SB_GetRevision == null)
				cb_SB_GetRevision = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SB_GetRevision);
			return cb_SB_GetRevision;
		}

		/// <summary>
		/// Returns a new Java string built from the managed result.
		/// </summary>
		static IntPtr n_SB_GetRevision (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SB_GetRevision ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_GetRevision' and count(parameter)=0]"
		[Register ("SB_GetRevision", "()Ljava/lang/String;", "GetSB_GetRevisionHandler")]
		public override string SB_GetRevision ()
		{
			// Signature "()Ljava/lang/String;": no arguments, a String out.
			if (id_SB_GetRevision == IntPtr.Zero)
				id_SB_GetRevision = JNIEnv.GetMethodID (class_ref, "SB_GetRevision", "()Ljava/lang/String;");
			// The returned local reference is consumed by GetString through TransferLocalRef.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_SB_GetRevision), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_GetRevision", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Argument-less handler returning an int.
		/// </summary>
		static Delegate GetSB_ResetBarcodeConfigurationHandler ()
		{
			if (cb_SB_ResetBarcodeConfiguration == null)
				cb_SB_ResetBarcodeConfiguration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SB_ResetBarcodeConfiguration);
			return cb_SB_ResetBarcodeConfiguration;
		}

		/// <summary>
		/// Forwards to the managed override with no arguments.
		/// </summary>
		static int n_SB_ResetBarcodeConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SB_ResetBarcodeConfiguration ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_ResetBarcodeConfiguration' and count(parameter)=0]"
		[Register ("SB_ResetBarcodeConfiguration", "()I", "GetSB_ResetBarcodeConfigurationHandler")]
		public override int SB_ResetBarcodeConfiguration ()
		{
			// Lazy lookup, as in the other argument-less methods.
			if (id_SB_ResetBarcodeConfiguration == IntPtr.Zero)
				id_SB_ResetBarcodeConfiguration = JNIEnv.GetMethodID (class_ref, "SB_ResetBarcodeConfiguration", "()I");
			// Same dispatch choice, with no argument array.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_SB_ResetBarcodeConfiguration);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_ResetBarcodeConfiguration", "()I"));
		}

		/// <summary>
		/// The delegate carries an int and a string handle and returns an int.
		/// </summary>
		static Delegate GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler ()
		{
			if (cb_SB_SetBarcodePresetValue_ILjava_lang_String_ == null)
				cb_SB_SetBarcodePresetValue_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, int>) n_SB_SetBarcodePresetValue_ILjava_lang_String_);
			return cb_SB_SetBarcodePresetValue_ILjava_lang_String_;
		}

		/// <summary>
		/// Reverse path for the int-and-string setter.
		/// </summary>
		static int n_SB_SetBarcodePresetValue_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Only p1 needs conversion; p0 is a primitive int.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.SB_SetBarcodePresetValue (p0, p1);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SB_SetBarcodePresetValue' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("SB_SetBarcodePresetValue", "(ILjava/lang/String;)I", "GetSB_SetBarcodePresetValue_ILjava_lang_String_Handler")]
		public override unsafe int SB_SetBarcodePresetValue (int p0, string p1)
		{
			// Signature "(ILjava/lang/String;)I": the int comes first, then the string.
			if (id_SB_SetBarcodePresetValue_ILjava_lang_String_ == IntPtr.Zero)
				id_SB_SetBarcodePresetValue_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SB_SetBarcodePresetValue", "(ILjava/lang/String;)I");
			// The one local reference, created for p1 and released in finally.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Slot 0 holds the int and slot 1 the string handle, following the signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
			int __ret;
			if (GetType () == ThresholdType)
				__ret =  JNIEnv.CallIntMethod (Handle, id_SB_SetBarcodePresetValue_ILjava_lang_String_, __args);
			else
				__ret =  JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SB_SetBarcodePresetValue", "(ILjava/lang/String;)I"), __args);
			return __ret;
			} finally {
				// Released even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// The delegate takes one int and returns an int.
		/// </summary>
		static Delegate GetSB_SetBarcodeTriggerMode_IHandler ()
		{
			if (cb_SB_SetBarcodeTriggerMode_I == null)
				cb_SB_SetBarcodeTriggerMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SB_SetBarcodeTriggerMode_I);
			return cb_SB_SetBarcodeTriggerMode_I;
		}

		/// <summary>
		/// Java calls into the managed SB_SetBarcodeTriggerMode override through this method.
		/// </summary>
		static int n_SB_SetBarcodeTriggerMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The handle is borrowed from the caller, so the wrapper does not take ownership.
			var __this = global::Java.Lang.Object.GetObject<Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int argument and the int result pass through unchanged.
			return __this.SB_SetBarcodeTriggerMode (p0);
		}
	}
}
