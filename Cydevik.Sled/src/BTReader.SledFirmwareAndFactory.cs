/*
 * Exposes several operations of a Java reader class to C#: enabling the trigger key, setting the
 * trigger mode, starting a firmware update from a string argument, and obtaining a reader
 * instance. Each override looks up and caches a JNI method ID on first use, packs its argument
 * into a stack-allocated JValue array, and calls the Java method on Handle, returning the Java int
 * unchanged. The Get…Handler and n_… pairs carry calls the other way. Java calls the static n_
 * method, which finds the managed BTReader and calls the virtual override, so a C# subclass can
 * replace the behavior. String arguments become Java local references that are released once the
 * call returns.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled
{
	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetTriggerKeyEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetTriggerKeyEnable", "(I)I", "GetSD_SetTriggerKeyEnable_IHandler")]
		public unsafe override int SD_SetTriggerKeyEnable (int p0)
		{
			// The method ID is resolved against class_ref only on the first call; a zero field
			// means it has not been looked up yet.
			if (id_SD_SetTriggerKeyEnable_I == IntPtr.Zero)
				id_SD_SetTriggerKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerKeyEnable", "(I)I");
			// A single stack slot holds the int argument, in the order the "(I)I" signature
			// expects.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// If the runtime type is exactly the bound type, a normal virtual Java call is made.
			// For a C# subclass, the nonvirtual call runs ThresholdClass's Java implementation
			// directly, so the call cannot route back through the subclass into this managed
			// method.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_SD_SetTriggerKeyEnable_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetTriggerKeyEnable", "(I)I"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Supplies the delegate named in the Register attribute of SD_SetTriggerMode, creating it
		/// on first request and reusing the cached instance afterwards.
		/// </summary>
		static Delegate GetSD_SetTriggerMode_IHandler ()
		{
			if (cb_SD_SetTriggerMode_I == null)
				cb_SD_SetTriggerMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetTriggerMode_I);
			return cb_SD_SetTriggerMode_I;
		}

		static int n_SD_SetTriggerMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// DoNotTransfer leaves ownership of native__this with the caller, because the
			// reference is only borrowed for the duration of this callback.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed override of SD_SetTriggerMode handles calls that
			// originate in Java.
			return __this.SD_SetTriggerMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetTriggerMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetTriggerMode", "(I)I", "GetSD_SetTriggerMode_IHandler")]
		public unsafe override int SD_SetTriggerMode (int p0)
		{
			if (id_SD_SetTriggerMode_I == IntPtr.Zero)
				id_SD_SetTriggerMode_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerMode", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The nonvirtual path looks up the method ID on ThresholdClass on every call, rather
			// than using the cached ID resolved against class_ref.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_SD_SetTriggerMode_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetTriggerMode", "(I)I"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Same caching pattern as the trigger-mode handler, but its delegate takes the string
		/// argument as a raw JNI reference.
		/// </summary>
		static Delegate GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler ()
		{
			if (cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ == null)
				cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_);
			return cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
		}

		static int n_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of native_p0,
			// which the Java caller still owns.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SmartUpdateSLEDFirmware (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SmartUpdateSLEDFirmware' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler")]
		public unsafe override int SD_SmartUpdateSLEDFirmware (string? p0)
		{
			if (id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I");
			// NewString creates a Java local reference that must stay valid until the Java call
			// returns; it is released in finally, so it is freed even if the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __retVal;
				if (GetType () == ThresholdType)
					__retVal = JNIEnv.CallIntMethod  (Handle, id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_, __args);
				else
					__retVal = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I"), __args);
				// The result is stored in __retVal and returned from inside try, so the finally
				// block still deletes the local reference before control leaves.
				return __retVal;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler ()
		{
			if (cb_SD_UpdateSLEDFirmware_Ljava_lang_String_ == null)
				cb_SD_UpdateSLEDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_UpdateSLEDFirmware_Ljava_lang_String_);
			return cb_SD_UpdateSLEDFirmware_Ljava_lang_String_;
		}

		/// <summary>
		/// Same callback path as SD_SmartUpdateSLEDFirmware: wrap the Java object, copy the string,
		/// then call the virtual managed method.
		/// </summary>
		static int n_SD_UpdateSLEDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_UpdateSLEDFirmware (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_UpdateSLEDFirmware' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler")]
		public unsafe override int SD_UpdateSLEDFirmware (string? p0)
		{
			if (id_SD_UpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_UpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I");
			// The same local-reference lifetime applies as in SD_SmartUpdateSLEDFirmware: create
			// the reference here, delete it in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __retVal;
				if (GetType () == ThresholdType)
					__retVal = JNIEnv.CallIntMethod  (Handle, id_SD_UpdateSLEDFirmware_Ljava_lang_String_, __args);
				else
					__retVal = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I"), __args);
				return __retVal;
			} finally {
				// Deleting the reference keeps repeated calls from accumulating local references
				// in the JNI frame.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='getReader' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Handler']]"
		[global::Android.Runtime.Register ("getReader", "(Landroid/content/Context;Landroid/os/Handler;)Lco/kr/cydevik/sled/BTReader;", "")]
		public unsafe static global::Cydevik.Sled.BTReader? GetReader (global::Android.Content.Context? p0, global::Android.OS.Handler? p1)
		{
			// getReader is static, so its ID comes from GetStaticMethodID and the call goes to
			// class_ref rather than to an instance Handle.
			if (id_getReader_Landroid_content_Context_Landroid_os_Handler_ == IntPtr.Zero)
				id_getReader_Landroid_content_Context_Landroid_os_Handler_ = JNIEnv.GetStaticMethodID (class_ref, "getReader", "(Landroid/content/Context;Landroid/os/Handler;)Lco/kr/cydevik/sled/BTReader;");
			// Two slots hold the Context and Handler in the order given by the JNI signature.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// TransferLocalRef hands the returned local reference to GetObject, so the managed
			// wrapper takes ownership and the caller has nothing to release.
			return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getReader_Landroid_content_Context_Landroid_os_Handler_, __args), JniHandleOwnership.TransferLocalRef);
		}
	}
}
