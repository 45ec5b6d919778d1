/*
 * Exposes a Java reader's barcode settings and Bluetooth operations to .NET through JNI. Each Java
 * method has two halves. The first is a public managed method that looks up the Java method ID
 * once, caches it in a static field, marshals its arguments and calls into Java. The second is a
 * static n_ callback, returned as a once-built delegate by a Get...Handler method, that lets Java
 * reach a managed override instead. The Register attribute on each managed method ties the Java
 * name, the JNI signature and the handler name together. Strings passed in become Java local
 * references that are freed afterwards, and returned objects are wrapped with ownership of their
 * local reference.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using Java.Interop;
using Android.Bluetooth;

namespace Cydevik.Sled {

	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetBarcodeKeyFormat' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("BC_SetBarcodeKeyFormat", "(I)I", "GetBC_SetBarcodeKeyFormat_IHandler")]
		public override unsafe int BC_SetBarcodeKeyFormat (int p0)
		{
			// The method ID is resolved against class_ref only on the first call and kept in a
			// static field, so later calls skip the JNI lookup; a value of IntPtr.Zero means it
			// has not been resolved yet.
			if (id_BC_SetBarcodeKeyFormat_I == IntPtr.Zero)
				id_BC_SetBarcodeKeyFormat_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeKeyFormat", "(I)I");
			// One stack-allocated JValue holds the single int argument for the "(I)I" signature;
			// it lives only for this call and needs no freeing.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// If the runtime type is exactly the bound class, a normal virtual Java call is used.
			// For a managed subclass, a virtual call would be routed back into that subclass's
			// override through the registered callback, so a base call would recurse. The
			// nonvirtual call on ThresholdClass reaches the Java implementation directly, with its
			// method ID looked up on every such call.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeKeyFormat_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeKeyFormat", "(I)I"), __args);
		}

		/// <summary>
		/// The runtime uses this handler, named in the Register attribute of
		/// BC_SetBarcodeMultiScan, when it binds the Java method to a managed subclass override.
		/// The delegate is built on the first request and then reused.
		/// </summary>
		static Delegate GetBC_SetBarcodeMultiScan_IHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the static callback so that Java-to-managed
			// transitions go through the runtime's wrapper. The Func shape (env, this, int,
			// returning int) must match the "(I)I" signature.
			if (cb_BC_SetBarcodeMultiScan_I == null)
				cb_BC_SetBarcodeMultiScan_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeMultiScan_I);
			return cb_BC_SetBarcodeMultiScan_I;
		}

		/// <summary>
		/// Java calls this with the JNI environment and a handle to the Java object. GetObject
		/// finds or creates the managed peer for that handle, and DoNotTransfer leaves the caller's
		/// local reference owned by the JVM.
		/// </summary>
		static int n_BC_SetBarcodeMultiScan_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a managed subclass override of BC_SetBarcodeMultiScan runs
			// here, not the binding's own Java call.
			return __this.BC_SetBarcodeMultiScan (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetBarcodeMultiScan' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("BC_SetBarcodeMultiScan", "(I)I", "GetBC_SetBarcodeMultiScan_IHandler")]
		public override unsafe int BC_SetBarcodeMultiScan (int p0)
		{
			// Same lazy, once-only method ID caching as the other setters, kept in this method's
			// own static field.
			if (id_BC_SetBarcodeMultiScan_I == IntPtr.Zero)
				id_BC_SetBarcodeMultiScan_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScan", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// A subclass that calls base lands in the nonvirtual branch, which avoids an endless
			// Java-to-managed loop.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeMultiScan_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeMultiScan", "(I)I"), __args);
		}

		static Delegate GetBC_SetBarcodeMultiScanNumber_IHandler ()
		{
			// The multi-scan-number callback delegate is created only once and reused for every
			// later registration request.
			if (cb_BC_SetBarcodeMultiScanNumber_I == null)
				cb_BC_SetBarcodeMultiScanNumber_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeMultiScanNumber_I);
			return cb_BC_SetBarcodeMultiScanNumber_I;
		}

		static int n_BC_SetBarcodeMultiScanNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The returned peer is typed as BTReader, so the callback only works for Java objects
			// whose managed peer is this class or a subclass.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_SetBarcodeMultiScanNumber (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetBarcodeMultiScanNumber' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("BC_SetBarcodeMultiScanNumber", "(I)I", "GetBC_SetBarcodeMultiScanNumber_IHandler")]
		public override unsafe int BC_SetBarcodeMultiScanNumber (int p0)
		{
			// The "(I)I" string must exactly match the Java method's parameter and return types,
			// or GetMethodID cannot resolve it.
			if (id_BC_SetBarcodeMultiScanNumber_I == IntPtr.Zero)
				id_BC_SetBarcodeMultiScanNumber_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScanNumber", "(I)I");
			JValue* __args = stackalloc JValue [1];
			// The int is copied unchanged into the JValue. For example,
			// BC_SetBarcodeMultiScanNumber(3) passes the Java int 3, and the Java method's int
			// result is returned as-is.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeMultiScanNumber_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeMultiScanNumber", "(I)I"), __args);
		}

		static Delegate GetBC_SetBarcodeMultiScanType_IHandler ()
		{
			// The delegate for the multi-scan-type callback is built on first use and cached in
			// its static field.
			if (cb_BC_SetBarcodeMultiScanType_I == null)
				cb_BC_SetBarcodeMultiScanType_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeMultiScanType_I);
			return cb_BC_SetBarcodeMultiScanType_I;
		}

		static int n_BC_SetBarcodeMultiScanType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Resolves the managed BTReader peer without taking ownership of the JVM's local
			// reference to it.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_SetBarcodeMultiScanType (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetBarcodeMultiScanType' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("BC_SetBarcodeMultiScanType", "(I)I", "GetBC_SetBarcodeMultiScanType_IHandler")]
		public override unsafe int BC_SetBarcodeMultiScanType (int p0)
		{
			// Method ID caching for BC_SetBarcodeMultiScanType follows the same once-only pattern.
			if (id_BC_SetBarcodeMultiScanType_I == IntPtr.Zero)
				id_BC_SetBarcodeMultiScanType_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeMultiScanType", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The check compares the exact runtime type, not "is" assignability, so any derived
			// type takes the nonvirtual path.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeMultiScanType_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeMultiScanType", "(I)I"), __args);
		}

		static Delegate GetBC_SetBarcodeTriggerMode_IHandler ()
		{
			// The trigger-mode handler is built once and then reused.
			if (cb_BC_SetBarcodeTriggerMode_I == null)
				cb_BC_SetBarcodeTriggerMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeTriggerMode_I);
			return cb_BC_SetBarcodeTriggerMode_I;
		}

		static int n_BC_SetBarcodeTriggerMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Java's int argument arrives as a plain C# int, so no conversion is needed before the
			// virtual call below.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_SetBarcodeTriggerMode (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetBarcodeTriggerMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("BC_SetBarcodeTriggerMode", "(I)I", "GetBC_SetBarcodeTriggerMode_IHandler")]
		public override unsafe int BC_SetBarcodeTriggerMode (int p0)
		{
			// Looks up BC_SetBarcodeTriggerMode's ID lazily on first use.
			if (id_BC_SetBarcodeTriggerMode_I == IntPtr.Zero)
				id_BC_SetBarcodeTriggerMode_I = JNIEnv.GetMethodID (class_ref, "BC_SetBarcodeTriggerMode", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetBarcodeTriggerMode_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetBarcodeTriggerMode", "(I)I"), __args);
		}

		static Delegate GetBC_SetTriggerState_ZHandler ()
		{
			if (cb_BC_SetTriggerState_Z == null)
				cb_BC_SetTriggerState_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_BC_SetTriggerState_Z);
			return cb_BC_SetTriggerState_Z;
		}

		static int n_BC_SetTriggerState_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Finds the managed peer for the Java object that invoked BC_SetTriggerState.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_SetTriggerState (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_SetTriggerState' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("BC_SetTriggerState", "(Z)I", "GetBC_SetTriggerState_ZHandler")]
		public override unsafe int BC_SetTriggerState (bool p0)
		{
			// The signature "(Z)I" means one boolean in and an int out, which differs from the
			// int-taking setters above.
			if (id_BC_SetTriggerState_Z == IntPtr.Zero)
				id_BC_SetTriggerState_Z = JNIEnv.GetMethodID (class_ref, "BC_SetTriggerState", "(Z)I");
			JValue* __args = stackalloc JValue [1];
			// JValue has a bool constructor, so the flag is stored as a JNI boolean for the call.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_SetTriggerState_Z, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_SetTriggerState", "(Z)I"), __args);
		}

		static Delegate GetBT_Connect_Ljava_lang_String_Handler ()
		{
			// The BT_Connect handler's delegate takes the string as an IntPtr, because Java
			// strings reach native code as jstring handles.
			if (cb_BT_Connect_Ljava_lang_String_ == null)
				cb_BT_Connect_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_BT_Connect_Ljava_lang_String_);
			return cb_BT_Connect_Ljava_lang_String_;
		}

		/// <summary>
		/// Unlike the barcode setters, BT_Connect is virtual rather than override. This callback
		/// still forwards to whatever managed override exists.
		/// </summary>
		static int n_BT_Connect_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the jstring into a .NET string. DoNotTransfer is used because the JVM frame
			// owns and later releases that reference.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.BT_Connect (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_Connect' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("BT_Connect", "(Ljava/lang/String;)I", "GetBT_Connect_Ljava_lang_String_Handler")]
		public virtual unsafe int BT_Connect (string p0)
		{
			if (id_BT_Connect_Ljava_lang_String_ == IntPtr.Zero)
				id_BT_Connect_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "BT_Connect", "(Ljava/lang/String;)I");
			// NewString creates a Java local reference that this method owns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The try block ensures the local string reference is released even if the Java call
			// throws.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The result is held in a local so the finally block can delete the string
				// reference before the value leaves the method.
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_BT_Connect_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_Connect", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				// Without this deletion, repeated calls from a long-lived native thread could fill
				// the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetBT_DisableHandler ()
		{
			// BT_Disable's delegate returns bool and takes only env and this, matching "()Z".
			if (cb_BT_Disable == null)
				cb_BT_Disable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_Disable);
			return cb_BT_Disable;
		}

		static bool n_BT_Disable (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer, then calls the possibly overridden BT_Disable.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_Disable ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_Disable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_Disable", "()Z", "GetBT_DisableHandler")]
		public virtual bool BT_Disable ()
		{
			// With no parameters there is no JValue array, and the argument-less CallBooleanMethod
			// overload is used.
			if (id_BT_Disable == IntPtr.Zero)
				id_BT_Disable = JNIEnv.GetMethodID (class_ref, "BT_Disable", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_Disable);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_Disable", "()Z"));
		}

		static Delegate GetBT_DisconnectHandler ()
		{
			// BT_Disconnect returns an int, so its delegate is Func<IntPtr, IntPtr, int>.
			if (cb_BT_Disconnect == null)
				cb_BT_Disconnect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BT_Disconnect);
			return cb_BT_Disconnect;
		}

		static int n_BT_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards Java's BT_Disconnect call to the managed override.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_Disconnect ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_Disconnect' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_Disconnect", "()I", "GetBT_DisconnectHandler")]
		public virtual int BT_Disconnect ()
		{
			// Caches the "()I" method ID for BT_Disconnect on first use.
			if (id_BT_Disconnect == IntPtr.Zero)
				id_BT_Disconnect = JNIEnv.GetMethodID (class_ref, "BT_Disconnect", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BT_Disconnect);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_Disconnect", "()I"));
		}

		static Delegate GetBT_EnableHandler ()
		{
			// BT_Enable's callback delegate is created once and reused.
			if (cb_BT_Enable == null)
				cb_BT_Enable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_Enable);
			return cb_BT_Enable;
		}

		static bool n_BT_Enable (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the peer object for the Java instance calling BT_Enable.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_Enable ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_Enable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_Enable", "()Z", "GetBT_EnableHandler")]
		public virtual bool BT_Enable ()
		{
			// Resolves BT_Enable's "()Z" method ID lazily.
			if (id_BT_Enable == IntPtr.Zero)
				id_BT_Enable = JNIEnv.GetMethodID (class_ref, "BT_Enable", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_Enable);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_Enable", "()Z"));
		}

		static Delegate GetBT_GetConnectStateHandler ()
		{
			// The connect-state handler returns an int through a Func<IntPtr, IntPtr, int>
			// delegate.
			if (cb_BT_GetConnectState == null)
				cb_BT_GetConnectState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BT_GetConnectState);
			return cb_BT_GetConnectState;
		}

		static int n_BT_GetConnectState (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards the Java call to the managed BT_GetConnectState.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_GetConnectState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_GetConnectState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_GetConnectState", "()I", "GetBT_GetConnectStateHandler")]
		public virtual int BT_GetConnectState ()
		{
			// Caches the method ID for BT_GetConnectState.
			if (id_BT_GetConnectState == IntPtr.Zero)
				id_BT_GetConnectState = JNIEnv.GetMethodID (class_ref, "BT_GetConnectState", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BT_GetConnectState);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_GetConnectState", "()I"));
		}

		static Delegate GetBT_GetConnectedDeviceAddrHandler ()
		{
			// The delegate returns IntPtr because the Java method returns an object (a String),
			// which must cross back as a handle.
			if (cb_BT_GetConnectedDeviceAddr == null)
				cb_BT_GetConnectedDeviceAddr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BT_GetConnectedDeviceAddr);
			return cb_BT_GetConnectedDeviceAddr;
		}

		static IntPtr n_BT_GetConnectedDeviceAddr (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed override's string is turned into a new Java string local reference,
			// which the JVM takes over as the return value.
			return JNIEnv.NewString (__this.BT_GetConnectedDeviceAddr ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_GetConnectedDeviceAddr' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_GetConnectedDeviceAddr", "()Ljava/lang/String;", "GetBT_GetConnectedDeviceAddrHandler")]
		public virtual unsafe string BT_GetConnectedDeviceAddr ()
		{
			// "()Ljava/lang/String;" means no arguments and a java.lang.String result.
			if (id_BT_GetConnectedDeviceAddr == IntPtr.Zero)
				id_BT_GetConnectedDeviceAddr = JNIEnv.GetMethodID (class_ref, "BT_GetConnectedDeviceAddr", "()Ljava/lang/String;");
			// TransferLocalRef lets GetString take ownership of the returned local reference and
			// release it after copying the text into a .NET string.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_BT_GetConnectedDeviceAddr), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_GetConnectedDeviceAddr", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetBT_GetConnectedDeviceNameHandler ()
		{
			// The device-name handler is built once, the same way as the address handler.
			if (cb_BT_GetConnectedDeviceName == null)
				cb_BT_GetConnectedDeviceName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BT_GetConnectedDeviceName);
			return cb_BT_GetConnectedDeviceName;
		}

		static IntPtr n_BT_GetConnectedDeviceName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed name into a Java string handle for the Java caller.
			return JNIEnv.NewString (__this.BT_GetConnectedDeviceName ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_GetConnectedDeviceName' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_GetConnectedDeviceName", "()Ljava/lang/String;", "GetBT_GetConnectedDeviceNameHandler")]
		public virtual unsafe string BT_GetConnectedDeviceName ()
		{
			// Caches the method ID for BT_GetConnectedDeviceName.
			if (id_BT_GetConnectedDeviceName == IntPtr.Zero)
				id_BT_GetConnectedDeviceName = JNIEnv.GetMethodID (class_ref, "BT_GetConnectedDeviceName", "()Ljava/lang/String;");
			// Ownership of the returned reference passes to GetString, so no explicit
			// DeleteLocalRef is needed here.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_BT_GetConnectedDeviceName), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_GetConnectedDeviceName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetBT_GetPairedDevicesHandler ()
		{
			// The paired-devices handler returns an IntPtr, the JNI handle of a java.util.Set.
			if (cb_BT_GetPairedDevices == null)
				cb_BT_GetPairedDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BT_GetPairedDevices);
			return cb_BT_GetPairedDevices;
		}

		static IntPtr n_BT_GetPairedDevices (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaSet.ToLocalJniHandle turns the managed collection returned by an override into a
			// Java Set local reference for the caller.
			return JavaSet<BluetoothDevice>.ToLocalJniHandle (__this.BT_GetPairedDevices ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_GetPairedDevices' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_GetPairedDevices", "()Ljava/util/Set;", "GetBT_GetPairedDevicesHandler")]
		public virtual unsafe global::System.Collections.Generic.ICollection<global::Android.Bluetooth.BluetoothDevice> BT_GetPairedDevices ()
		{
			if (id_BT_GetPairedDevices == IntPtr.Zero)
				id_BT_GetPairedDevices = JNIEnv.GetMethodID (class_ref, "BT_GetPairedDevices", "()Ljava/util/Set;");
			// FromJniHandle wraps the returned java.util.Set as an ICollection of BluetoothDevice.
			// TransferLocalRef hands the wrapper ownership of the reference.
			if (GetType () == ThresholdType)
				return JavaSet<BluetoothDevice>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_BT_GetPairedDevices), JniHandleOwnership.TransferLocalRef);
			else
				return JavaSet<BluetoothDevice>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_GetPairedDevices", "()Ljava/util/Set;")), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetBT_IsEnabledHandler ()
		{
			// Creates the BT_IsEnabled callback delegate once.
			if (cb_BT_IsEnabled == null)
				cb_BT_IsEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_IsEnabled);
			return cb_BT_IsEnabled;
		}

		static bool n_BT_IsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards Java's BT_IsEnabled call to the managed peer.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_IsEnabled ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_IsEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_IsEnabled", "()Z", "GetBT_IsEnabledHandler")]
		public virtual bool BT_IsEnabled ()
		{
			// Resolves the "()Z" method ID for BT_IsEnabled on first use.
			if (id_BT_IsEnabled == IntPtr.Zero)
				id_BT_IsEnabled = JNIEnv.GetMethodID (class_ref, "BT_IsEnabled", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_IsEnabled);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_IsEnabled", "()Z"));
		}

		static Delegate GetBT_StartScanHandler ()
		{
			// Caches the delegate for the BT_StartScan callback.
			if (cb_BT_StartScan == null)
				cb_BT_StartScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_StartScan);
			return cb_BT_StartScan;
		}

		static bool n_BT_StartScan (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer and calls the possibly overridden BT_StartScan.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_StartScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_StartScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_StartScan", "()Z", "GetBT_StartScanHandler")]
		public virtual bool BT_StartScan ()
		{
			// BT_StartScan takes no arguments, so only the cached method ID and Handle are passed.
			if (id_BT_StartScan == IntPtr.Zero)
				id_BT_StartScan = JNIEnv.GetMethodID (class_ref, "BT_StartScan", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_StartScan);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_StartScan", "()Z"));
		}

		static Delegate GetBT_StopScanHandler ()
		{
			// Caches the delegate for the BT_StopScan callback.
			if (cb_BT_StopScan == null)
				cb_BT_StopScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_StopScan);
			return cb_BT_StopScan;
		}

		static bool n_BT_StopScan (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards Java's BT_StopScan call into managed code.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_StopScan ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_StopScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_StopScan", "()Z", "GetBT_StopScanHandler")]
		public virtual bool BT_StopScan ()
		{
			// Resolves BT_StopScan's method ID once.
			if (id_BT_StopScan == IntPtr.Zero)
				id_BT_StopScan = JNIEnv.GetMethodID (class_ref, "BT_StopScan", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_StopScan);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_StopScan", "()Z"));
		}

		static Delegate GetBT_UnpairAllDevicesHandler ()
		{
			// Caches the delegate for the BT_UnpairAllDevices callback.
			if (cb_BT_UnpairAllDevices == null)
				cb_BT_UnpairAllDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_BT_UnpairAllDevices);
			return cb_BT_UnpairAllDevices;
		}

		static bool n_BT_UnpairAllDevices (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer and calls BT_UnpairAllDevices.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BT_UnpairAllDevices ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_UnpairAllDevices' and count(parameter)=0]"
		[global::Android.Runtime.Register ("BT_UnpairAllDevices", "()Z", "GetBT_UnpairAllDevicesHandler")]
		public virtual bool BT_UnpairAllDevices ()
		{
			// Caches the "()Z" method ID for BT_UnpairAllDevices.
			if (id_BT_UnpairAllDevices == IntPtr.Zero)
				id_BT_UnpairAllDevices = JNIEnv.GetMethodID (class_ref, "BT_UnpairAllDevices", "()Z");
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_BT_UnpairAllDevices);
			else
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_UnpairAllDevices", "()Z"));
		}

		static Delegate GetBT_UnpairDevice_Ljava_lang_String_Handler ()
		{
			// BT_UnpairDevice's delegate takes a jstring handle and returns bool, matching
			// "(Ljava/lang/String;)Z".
			if (cb_BT_UnpairDevice_Ljava_lang_String_ == null)
				cb_BT_UnpairDevice_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_BT_UnpairDevice_Ljava_lang_String_);
			return cb_BT_UnpairDevice_Ljava_lang_String_;
		}

		static bool n_BT_UnpairDevice_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string handle is borrowed with DoNotTransfer because the JVM still owns it.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.BT_UnpairDevice (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BT_UnpairDevice' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("BT_UnpairDevice", "(Ljava/lang/String;)Z", "GetBT_UnpairDevice_Ljava_lang_String_Handler")]
		public virtual unsafe bool BT_UnpairDevice (string p0)
		{
			if (id_BT_UnpairDevice_Ljava_lang_String_ == IntPtr.Zero)
				id_BT_UnpairDevice_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "BT_UnpairDevice", "(Ljava/lang/String;)Z");
			// Creates a Java copy of the string argument, which this method must release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The boolean result is kept in a local so the finally block can free the string
				// before returning.
				bool __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_BT_UnpairDevice_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BT_UnpairDevice", "(Ljava/lang/String;)Z"), __args);
				return __ret;
			} finally {
				// Deletes the string's local reference on both normal and exceptional exit.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetRF_BlockErase_IIILjava_lang_String_Handler ()
		{
			// The delegate's shape is env, this, three ints, a jstring handle and an int return,
			// matching RF_BlockErase's "(IIILjava/lang/String;)I"-style parameters. It is built
			// once and cached.
			if (cb_RF_BlockErase_IIILjava_lang_String_ == null)
				cb_RF_BlockErase_IIILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr, int>) n_RF_BlockErase_IIILjava_lang_String_);
			return cb_RF_BlockErase_IIILjava_lang_String_;
		}
	}
}
