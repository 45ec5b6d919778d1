/*
 * Exposes a Java device-reader object to C# through JNI. A static factory obtains the Java
 * instance, and each instance method passes its arguments to the Java method of the same name and
 * returns that method's boolean or int result unchanged. Before each outgoing call, the method
 * looks up its JNI method ID and caches it. It then makes a virtual call when the object is
 * exactly this binding type, or a non-virtual call against ThresholdClass when the object is a
 * managed subclass. The static n_ methods run the other way: when Java invokes one of these
 * methods on an object backed by a managed subclass, they find the managed wrapper and call the C#
 * override. Each GetXHandler method builds and caches the delegate that binds one of those
 * callbacks.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled
{
	public partial class Reader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.ISerialManager, global::Android.Runtime.IJavaObject, global::System.IDisposable {
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='getReader' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Handler']]"
		[Register ("getReader", "(Landroid/content/Context;Landroid/os/Handler;)Lco/kr/cydevik/sled/Reader;", "")]
		public static unsafe global::Cydevik.Sled.Reader GetReader (global::Android.Content.Context p0, global::Android.OS.Handler p1)
		{
			// The static method ID is looked up on first use and kept in a static field, so later
			// calls skip the lookup by name and descriptor. The descriptor must match the Java
			// signature exactly or the lookup fails.
			if (id_getReader_Landroid_content_Context_Landroid_os_Handler_ == IntPtr.Zero)
				id_getReader_Landroid_content_Context_Landroid_os_Handler_ = JNIEnv.GetStaticMethodID (class_ref, "getReader", "(Landroid/content/Context;Landroid/os/Handler;)Lco/kr/cydevik/sled/Reader;");
			try {
				// Two JValue slots on the stack, one per parameter in the descriptor, in the Java
				// parameter order: Context first, then Handler.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// This is a static call, so it goes through class_ref rather than an instance
				// Handle. The result is a raw JNI local reference to the Java Reader.
				IntPtr __rm = JNIEnv.CallStaticObjectMethod (class_ref, id_getReader_Landroid_content_Context_Landroid_os_Handler_, __args);
				// TransferLocalRef gives the local reference to the wrapper lookup, which then
				// owns and releases it. The caller receives a managed Reader bound to that Java
				// instance.
				return global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (__rm, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_Open' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static bool n_SD_Open_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Called from Java, so the handles belong to the calling JNI frame. DoNotTransfer
			// finds or creates the managed wrapper for native__this without taking ownership of
			// the reference or deleting it.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string, again leaving the JNI reference with
			// the caller.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually in C#, so an override in a managed subclass is what runs. Its
			// result goes back to Java as the boolean return value.
			return __this.SD_Open (p0);
		}
		/// <summary>
		/// Register ties this member to the Java name and the descriptor "(Ljava/lang/String;)Z",
		/// meaning one String in and a boolean out. The third argument names the connector method
		/// that supplies the callback delegate.
		/// </summary>
		[Register ("SD_Open", "(Ljava/lang/String;)Z", "GetSD_Open_Ljava_lang_String_Handler")]
		public override unsafe bool SD_Open (string p0)
		{
			if (id_SD_Open_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_Open_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_Open", "(Ljava/lang/String;)Z");
			// Creates a JNI local reference to a new Java string holding p0. It must be freed in
			// the finally block, because local references occupy a limited per-frame table until
			// deleted.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				bool __ret;
				// When the runtime type is exactly Reader, a normal virtual JNI call is used. For
				// a managed subclass, a virtual call would reach the subclass's Java peer, which
				// routes back into the C# override and would recurse without end when that
				// override calls base. The non-virtual call on ThresholdClass runs the Java
				// implementation directly instead.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_SD_Open_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_Open", "(Ljava/lang/String;)Z"), __args);
				return __ret;
			} finally {
				// Runs whether the call returns or throws, so the string reference created by
				// NewString never outlives this method.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		/// <summary>
		/// Connector named in the Register attribute of SD_ResetConfiguration. It wraps
		/// n_SD_ResetConfiguration in a delegate once and keeps it in a static field, so every
		/// request gets the same delegate and it stays reachable while native code may call it.
		/// </summary>
		static Delegate GetSD_ResetConfigurationHandler ()
		{
			if (cb_SD_ResetConfiguration == null)
				cb_SD_ResetConfiguration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_ResetConfiguration);
			return cb_SD_ResetConfiguration;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_ResetConfiguration' and count(parameter)=0]"
		static int n_SD_ResetConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			// No parameters to convert here; only the this handle is resolved before dispatching
			// to the C# method.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_ResetConfiguration ();
		}
		/// <summary>
		/// "()I" takes no arguments and returns a Java int, which arrives in C# as an int. Being an
		/// override, it replaces the AbstractReader member for every Reader.
		/// </summary>
		[Register ("SD_ResetConfiguration", "()I", "GetSD_ResetConfigurationHandler")]
		public override int SD_ResetConfiguration ()
		{
			if (id_SD_ResetConfiguration == IntPtr.Zero)
				id_SD_ResetConfiguration = JNIEnv.GetMethodID (class_ref, "SD_ResetConfiguration", "()I");
			try {
				// With no parameters, the call overloads without a JValue pointer are used. That
				// is why this method needs no unsafe modifier and no stackalloc.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_ResetConfiguration);
				// On the subclass path, the method ID is fetched from ThresholdClass on every call
				// rather than cached, so each such call pays one extra lookup.
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_ResetConfiguration", "()I"));
			} finally {
			}
		}
		
		/// <summary>
		/// The delegate type Func&lt;IntPtr, IntPtr, int, int&gt; mirrors the native callback: the
		/// JNIEnv pointer, the object handle, the int argument, and the int result, in that order.
		/// </summary>
		static Delegate GetSD_SetAutoSleepTimeout_IHandler ()
		{
			if (cb_SD_SetAutoSleepTimeout_I == null)
				cb_SD_SetAutoSleepTimeout_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetAutoSleepTimeout_I);
			return cb_SD_SetAutoSleepTimeout_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetAutoSleepTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetAutoSleepTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// The int arrives by value, so unlike the string callbacks nothing needs converting or
			// releasing.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetAutoSleepTimeout (p0);
		}
		[Register ("SD_SetAutoSleepTimeout", "(I)I", "GetSD_SetAutoSleepTimeout_IHandler")]
		public override unsafe int SD_SetAutoSleepTimeout (int p0)
		{
			if (id_SD_SetAutoSleepTimeout_I == IntPtr.Zero)
				id_SD_SetAutoSleepTimeout_I = JNIEnv.GetMethodID (class_ref, "SD_SetAutoSleepTimeout", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				// JValue stores the int directly in the argument slot. No local reference is
				// created, so the finally block has nothing to release.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetAutoSleepTimeout_I, __args);
				// The C# side does no range check on p0; whatever value the caller passes reaches
				// the Java method as is, and its int result comes back unchanged.
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetAutoSleepTimeout", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SetBTName. Its delegate takes an extra IntPtr because the string
		/// argument crosses JNI as a reference, not a value.
		/// </summary>
		static Delegate GetSD_SetBTName_Ljava_lang_String_Handler ()
		{
			if (cb_SD_SetBTName_Ljava_lang_String_ == null)
				cb_SD_SetBTName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_SetBTName_Ljava_lang_String_);
			return cb_SD_SetBTName_Ljava_lang_String_;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetBTName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static int n_SD_SetBTName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string is copied out of the Java reference before the call, so the C# override
			// works on a managed string and never touches the JNI handle.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBTName (p0);
		}
		[Register ("SD_SetBTName", "(Ljava/lang/String;)I", "GetSD_SetBTName_Ljava_lang_String_Handler")]
		public override unsafe int SD_SetBTName (string p0)
		{
			if (id_SD_SetBTName_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_SetBTName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SetBTName", "(Ljava/lang/String;)I");
			// Same string handling as SD_Open: a new local reference is made for p0 and deleted in
			// finally, while the returned int is passed back unchanged.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_SD_SetBTName_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBTName", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				// Releases the name string's local reference on both the normal and the exception
				// path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		/// <summary>
		/// Connector for SD_SetBuzzerEnable. It follows the same create-once,
		/// cache-in-a-static-field rule as the other GetXHandler methods.
		/// </summary>
		static Delegate GetSD_SetBuzzerEnable_IHandler ()
		{
			if (cb_SD_SetBuzzerEnable_I == null)
				cb_SD_SetBuzzerEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetBuzzerEnable_I);
			return cb_SD_SetBuzzerEnable_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetBuzzerEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetBuzzerEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBuzzerEnable (p0);
		}
		/// <summary>
		/// One int in and one int out, like SD_SetAutoSleepTimeout. p0 is forwarded untouched, with
		/// no conversion to bool on this side.
		/// </summary>
		[Register ("SD_SetBuzzerEnable", "(I)I", "GetSD_SetBuzzerEnable_IHandler")]
		public override unsafe int SD_SetBuzzerEnable (int p0)
		{
			if (id_SD_SetBuzzerEnable_I == IntPtr.Zero)
				id_SD_SetBuzzerEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerEnable", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetBuzzerEnable_I, __args);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBuzzerEnable", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SetBuzzerLevel, cached in its own static field so each callback has a
		/// distinct, long-lived delegate.
		/// </summary>
		static Delegate GetSD_SetBuzzerLevel_IHandler ()
		{
			if (cb_SD_SetBuzzerLevel_I == null)
				cb_SD_SetBuzzerLevel_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetBuzzerLevel_I);
			return cb_SD_SetBuzzerLevel_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetBuzzerLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetBuzzerLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBuzzerLevel (p0);
		}
		/// <summary>
		/// Same int-in, int-out shape. The level value reaches Java exactly as given, with no
		/// clamping here.
		/// </summary>
		[Register ("SD_SetBuzzerLevel", "(I)I", "GetSD_SetBuzzerLevel_IHandler")]
		public override unsafe int SD_SetBuzzerLevel (int p0)
		{
			if (id_SD_SetBuzzerLevel_I == IntPtr.Zero)
				id_SD_SetBuzzerLevel_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerLevel", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetBuzzerLevel_I, __args);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBuzzerLevel", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SetModeKeyEnable, built lazily on the first request.
		/// </summary>
		static Delegate GetSD_SetModeKeyEnable_IHandler ()
		{
			if (cb_SD_SetModeKeyEnable_I == null)
				cb_SD_SetModeKeyEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetModeKeyEnable_I);
			return cb_SD_SetModeKeyEnable_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetModeKeyEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetModeKeyEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetModeKeyEnable (p0);
		}
		/// <summary>
		/// Forwards p0 and returns the Java int result; the dispatch rule on GetType() applies here
		/// as in every instance method.
		/// </summary>
		[Register ("SD_SetModeKeyEnable", "(I)I", "GetSD_SetModeKeyEnable_IHandler")]
		public override unsafe int SD_SetModeKeyEnable (int p0)
		{
			if (id_SD_SetModeKeyEnable_I == IntPtr.Zero)
				id_SD_SetModeKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetModeKeyEnable", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetModeKeyEnable_I, __args);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetModeKeyEnable", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SetTriggerKeyEnable, cached after the first call.
		/// </summary>
		static Delegate GetSD_SetTriggerKeyEnable_IHandler ()
		{
			if (cb_SD_SetTriggerKeyEnable_I == null)
				cb_SD_SetTriggerKeyEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetTriggerKeyEnable_I);
			return cb_SD_SetTriggerKeyEnable_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetTriggerKeyEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetTriggerKeyEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetTriggerKeyEnable (p0);
		}
		/// <summary>
		/// One int in, one int out. p0 is neither validated nor mapped before reaching Java.
		/// </summary>
		[Register ("SD_SetTriggerKeyEnable", "(I)I", "GetSD_SetTriggerKeyEnable_IHandler")]
		public override unsafe int SD_SetTriggerKeyEnable (int p0)
		{
			if (id_SD_SetTriggerKeyEnable_I == IntPtr.Zero)
				id_SD_SetTriggerKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerKeyEnable", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetTriggerKeyEnable_I, __args);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetTriggerKeyEnable", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SetTriggerMode, cached after the first call.
		/// </summary>
		static Delegate GetSD_SetTriggerMode_IHandler ()
		{
			if (cb_SD_SetTriggerMode_I == null)
				cb_SD_SetTriggerMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetTriggerMode_I);
			return cb_SD_SetTriggerMode_I;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SetTriggerMode' and count(parameter)=1 and parameter[1][@type='int']]"
		static int n_SD_SetTriggerMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetTriggerMode (p0);
		}
		/// <summary>
		/// The mode value is passed to Java as a raw int, and the Java int result is returned
		/// unchanged.
		/// </summary>
		[Register ("SD_SetTriggerMode", "(I)I", "GetSD_SetTriggerMode_IHandler")]
		public override unsafe int SD_SetTriggerMode (int p0)
		{
			if (id_SD_SetTriggerMode_I == IntPtr.Zero)
				id_SD_SetTriggerMode_I = JNIEnv.GetMethodID (class_ref, "SD_SetTriggerMode", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetTriggerMode_I, __args);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetTriggerMode", "(I)I"), __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Connector for SD_SmartUpdateSLEDFirmware. Its delegate carries the string argument as an
		/// IntPtr JNI reference.
		/// </summary>
		static Delegate GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler ()
		{
			if (cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ == null)
				cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_);
			return cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_SmartUpdateSLEDFirmware' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static int n_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SmartUpdateSLEDFirmware (p0);
		}
		/// <summary>
		/// One String in, one int out. The JNI call is synchronous, so this method returns only
		/// after the Java method has returned.
		/// </summary>
		[Register ("SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_SmartUpdateSLEDFirmware_Ljava_lang_String_Handler")]
		public override unsafe int SD_SmartUpdateSLEDFirmware (string p0)
		{
			// This ID is cached separately from the SD_UpdateSLEDFirmware one, because the two
			// Java methods have different names even though their descriptors match.
			if (id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SmartUpdateSLEDFirmware", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				// Deletes the local string reference even if the Java call throws partway through.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		/// <summary>
		/// Connector for SD_UpdateSLEDFirmware, cached after the first call.
		/// </summary>
		static Delegate GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler ()
		{
			if (cb_SD_UpdateSLEDFirmware_Ljava_lang_String_ == null)
				cb_SD_UpdateSLEDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_UpdateSLEDFirmware_Ljava_lang_String_);
			return cb_SD_UpdateSLEDFirmware_Ljava_lang_String_;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_UpdateSLEDFirmware' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static int n_SD_UpdateSLEDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_UpdateSLEDFirmware (p0);
		}
		/// <summary>
		/// Same string-in, int-out handling as SD_SmartUpdateSLEDFirmware, but bound to a different
		/// Java method.
		/// </summary>
		[Register ("SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I", "GetSD_UpdateSLEDFirmware_Ljava_lang_String_Handler")]
		public override unsafe int SD_UpdateSLEDFirmware (string p0)
		{
			if (id_SD_UpdateSLEDFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_UpdateSLEDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_SD_UpdateSLEDFirmware_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_UpdateSLEDFirmware", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		/// <summary>
		/// Connector for SD_Wakeup, named by its Register attribute and cached like the rest.
		/// </summary>
		static Delegate GetSD_WakeupHandler ()
		{
			if (cb_SD_Wakeup == null)
				cb_SD_Wakeup = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_Wakeup);
			return cb_SD_Wakeup;
		}
		
// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='Reader']/method[@name='SD_Wakeup' and count(parameter)=0]"
		static int n_SD_Wakeup (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_Wakeup ();
		}
		/// <summary>
		/// Declared virtual rather than override, so it is introduced at Reader. A subclass
		/// override of it is what n_SD_Wakeup reaches when Java calls SD_Wakeup.
		/// </summary>
		[Register ("SD_Wakeup", "()I", "GetSD_WakeupHandler")]
		public virtual int SD_Wakeup ()
		{
			if (id_SD_Wakeup == IntPtr.Zero)
				id_SD_Wakeup = JNIEnv.GetMethodID (class_ref, "SD_Wakeup", "()I");
			try {
				// As in every other instance method, the non-virtual path keeps a managed subclass
				// that calls base from looping back into itself.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_Wakeup);
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_Wakeup", "()I"));
			} finally {
			}
		}
		
	}
}
