/*
 * Exposes a Java reader object's RF configuration, tag-access and inventory methods to .NET by
 * marshalling calls across JNI in both directions. Each managed override caches a JNI method ID on
 * first use, converts its arguments into a stack-allocated JValue array (Java strings become local
 * references that are released afterwards), and calls the Java method. The call is a normal
 * virtual call, or a nonvirtual one when the instance is a managed subclass. In the other
 * direction, each static GetXHandler builds and caches a delegate to an n_ method, which looks up
 * the managed peer of the Java object and forwards to the matching override. Every method returns
 * the Java int result unchanged.
 */
using Android.Runtime;
using System;

namespace Cydevik.Sled {
	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_GetSession' and count(parameter)=0]"
		[Register ("RF_GetSession", "()I", "GetRF_GetSessionHandler")]
		public override unsafe int RF_GetSession ()
			{
				// The method ID is resolved once from class_ref and kept in a field, so later
				// calls skip the lookup; IntPtr.Zero marks "not yet resolved".
				if (id_RF_GetSession == IntPtr.Zero)
					id_RF_GetSession = JNIEnv.GetMethodID (class_ref, "RF_GetSession", "()I");
				// If the instance is exactly ThresholdType, a virtual Java call is made. For a
				// managed subclass, a nonvirtual call runs the Java implementation in
				// ThresholdClass. A virtual call there would dispatch back into the subclass's
				// managed override and recurse when that override calls base.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_GetSession);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSession", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the matching override names this method. The runtime calls it
		/// to get the delegate that Java uses when it invokes RF_GetSingulationControl on a managed
		/// subclass.
		/// </summary>
		static Delegate GetRF_GetSingulationControlHandler ()
		{
			// The delegate is built on first request and then held in a static field. That keeps
			// it reachable for as long as native code may call through it.
			if (cb_RF_GetSingulationControl == null)
				cb_RF_GetSingulationControl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetSingulationControl);
			return cb_RF_GetSingulationControl;
		}
		/// <summary>
		/// Java-to-managed entry point: the first two arguments are the JNI environment and the
		/// Java object the call was made on.
		/// </summary>
		static int n_RF_GetSingulationControl (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer means the Java reference is only borrowed from the calling JNI frame,
			// so this lookup leaves its release to JNI.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed subclass's override runs; its int result goes
			// straight back to the Java caller.
			return __this.RF_GetSingulationControl ();
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_GetSingulationControl' and count(parameter)=0]"
		[Register ("RF_GetSingulationControl", "()I", "GetRF_GetSingulationControlHandler")]
		public override unsafe int RF_GetSingulationControl ()
			{
				// Resolved lazily like the other IDs in this class and reused on every later call.
				if (id_RF_GetSingulationControl == IntPtr.Zero)
					id_RF_GetSingulationControl = JNIEnv.GetMethodID (class_ref, "RF_GetSingulationControl", "()I");
				// Chooses virtual or nonvirtual dispatch by the same exact-type test used
				// throughout this class.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_GetSingulationControl);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSingulationControl", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_GetToggle, named in that method's Register attribute.
		/// </summary>
		static Delegate GetRF_GetToggleHandler ()
		{
			if (cb_RF_GetToggle == null)
				cb_RF_GetToggle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetToggle);
			return cb_RF_GetToggle;
		}
		/// <summary>
		/// Runs when Java calls RF_GetToggle on an object whose managed type overrides it.
		/// </summary>
		static int n_RF_GetToggle (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the existing managed peer for the Java handle without taking ownership of it.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetToggle ();
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_GetToggle' and count(parameter)=0]"
		[Register ("RF_GetToggle", "()I", "GetRF_GetToggleHandler")]
		public override unsafe int RF_GetToggle ()
			{
				// With no arguments, no JValue array is needed and the call passes only the handle
				// and method ID.
				if (id_RF_GetToggle == IntPtr.Zero)
					id_RF_GetToggle = JNIEnv.GetMethodID (class_ref, "RF_GetToggle", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_GetToggle);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetToggle", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// The delegate type follows the JNI descriptor: the env and this handles, two string
		/// handles as IntPtr, one boolean as bool, and an int return.
		/// </summary>
		static Delegate GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			if (cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
		}
		/// <summary>
		/// Receives the two string arguments as raw Java references, which are turned into managed
		/// strings before forwarding.
		/// </summary>
		static int n_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string contents into a managed string; the Java reference itself
			// stays owned by the caller's frame.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Arguments keep their Java order: two strings, then the boolean.
			return __this.RF_KILL (p0, p1, p2);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_KILL' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_KILL (string p0, string p1, bool p2)
			{
				if (id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I");
				// Each managed string becomes a new JNI local reference that this method owns and
				// must delete.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// The try covers the call so that both local references are deleted even when the
				// Java method throws.
				try {
					// Stack memory suffices because the array is only read during the synchronous
					// JNI call below.
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					// Slot order mirrors the descriptor: index 0 and 1 hold string handles, index
					// 2 the boolean.
					__args [2] = new JValue (p2);
					int __ret;
					// In the subclass branch, the ThresholdClass method ID is looked up each time
					// rather than taken from the cached field.
					if (GetType () == ThresholdType)
						__ret = JNIEnv.CallIntMethod (Handle, id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z, __args);
					else
						__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
					// The return value is captured before the finally block runs, so releasing the
					// references cannot affect it.
					return __ret;
				} finally {
					// Releases the local references created above; without this they would
					// accumulate in the current JNI frame.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
				}
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the four-argument RF_LOCK, registered through that override's attribute.
		/// </summary>
		static Delegate GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			if (cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
		}
		/// <summary>
		/// Three borrowed string references arrive as IntPtr and the boolean arrives already
		/// converted.
		/// </summary>
		static int n_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			// Gets the managed peer; if a subclass overrides RF_LOCK, its override is the one
			// called next.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			// Forwarded in descriptor order: p0 to p2 are strings and p3 is the boolean.
			return __this.RF_LOCK (p0, p1, p2, p3);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_LOCK' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='boolean']]"
		[Register ("RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_LOCK (string p0, string p1, string p2, bool p3)
			{
				// Lazy, single-lookup caching of the RF_LOCK method ID, as in the other methods
				// here.
				if (id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I");
				// Three local references are created here, and the finally block deletes all
				// three.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				IntPtr native_p2 = JNIEnv.NewString (p2);
				try {
					// Four slots: indices 0–2 take the string handles and index 3 takes p3.
					JValue* __args = stackalloc JValue [4];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					__args [2] = new JValue (native_p2);
					__args [3] = new JValue (p3);
					int __ret;
					// The exact-type test picks between the cached ID and a fresh lookup against
					// ThresholdClass.
					if (GetType () == ThresholdType)
						__ret = JNIEnv.CallIntMethod (Handle, id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z, __args);
					else
						__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
					return __ret;
				} finally {
					// Each reference is deleted separately, in the order it was created.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					JNIEnv.DeleteLocalRef (native_p2);
				}
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_ModuleReboot; it caches the delegate after the first call.
		/// </summary>
		static Delegate GetRF_ModuleRebootHandler ()
		{
			if (cb_RF_ModuleReboot == null)
				cb_RF_ModuleReboot = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_ModuleReboot);
			return cb_RF_ModuleReboot;
		}
		/// <summary>
		/// Java-to-managed bridge with no arguments beyond the env and this handles.
		/// </summary>
		static int n_RF_ModuleReboot (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed object behind the Java handle without changing the handle's
			// ownership.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_ModuleReboot ();
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_ModuleReboot' and count(parameter)=0]"
		[Register ("RF_ModuleReboot", "()I", "GetRF_ModuleRebootHandler")]
		public override unsafe int RF_ModuleReboot ()
			{
				// Resolves the RF_ModuleReboot ID on first use only.
				if (id_RF_ModuleReboot == IntPtr.Zero)
					id_RF_ModuleReboot = JNIEnv.GetMethodID (class_ref, "RF_ModuleReboot", "()I");
				// A virtual call for the exact binding type; for managed subclasses, a nonvirtual
				// call avoids re-entering their override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_ModuleReboot);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_ModuleReboot", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_PerformInventory, which takes three booleans.
		/// </summary>
		static Delegate GetRF_PerformInventory_ZZZHandler ()
		{
			if (cb_RF_PerformInventory_ZZZ == null)
				cb_RF_PerformInventory_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool, bool, int>) n_RF_PerformInventory_ZZZ);
			return cb_RF_PerformInventory_ZZZ;
		}
		/// <summary>
		/// Booleans need no conversion, so they are forwarded directly without any string handling.
		/// </summary>
		static int n_RF_PerformInventory_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventory (p0, p1, p2);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_PerformInventory' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("RF_PerformInventory", "(ZZZ)I", "GetRF_PerformInventory_ZZZHandler")]
		public override unsafe int RF_PerformInventory (bool p0, bool p1, bool p2)
			{
				if (id_RF_PerformInventory_ZZZ == IntPtr.Zero)
					id_RF_PerformInventory_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventory", "(ZZZ)I");
				// No Java objects are created, so no try/finally is needed: the array holds only
				// primitive values.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// Dispatch follows the same exact-type rule; the Java int result is returned
				// unchanged.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_PerformInventory_ZZZ, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventory", "(ZZZ)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_PerformInventoryForLocating with a single string parameter.
		/// </summary>
		static Delegate GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler ()
		{
			if (cb_RF_PerformInventoryForLocating_Ljava_lang_String_ == null)
				cb_RF_PerformInventoryForLocating_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_PerformInventoryForLocating_Ljava_lang_String_);
			return cb_RF_PerformInventoryForLocating_Ljava_lang_String_;
		}
		/// <summary>
		/// The one string argument arrives as a borrowed Java reference.
		/// </summary>
		static int n_RF_PerformInventoryForLocating_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string to a managed string before calling the override.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventoryForLocating (p0);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_PerformInventoryForLocating' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("RF_PerformInventoryForLocating", "(Ljava/lang/String;)I", "GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler")]
		public override unsafe int RF_PerformInventoryForLocating (string p0)
			{
				if (id_RF_PerformInventoryForLocating_Ljava_lang_String_ == IntPtr.Zero)
					id_RF_PerformInventoryForLocating_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryForLocating", "(Ljava/lang/String;)I");
				// Creates the single local reference that the finally block below releases.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					// One slot, holding the string handle.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					int __ret;
					if (GetType () == ThresholdType)
						__ret = JNIEnv.CallIntMethod (Handle, id_RF_PerformInventoryForLocating_Ljava_lang_String_, __args);
					else
						__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventoryForLocating", "(Ljava/lang/String;)I"), __args);
					return __ret;
				} finally {
					// Deleting the reference here also covers the case where the Java call throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
		}
#pragma warning disable 0169
		static Delegate GetRF_PerformInventoryWithLocating_ZZZHandler ()
		{
			if (cb_RF_PerformInventoryWithLocating_ZZZ == null)
				cb_RF_PerformInventoryWithLocating_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool, bool, int>) n_RF_PerformInventoryWithLocating_ZZZ);
			return cb_RF_PerformInventoryWithLocating_ZZZ;
		}
		/// <summary>
		/// Forwards three booleans unchanged to the managed override.
		/// </summary>
		static int n_RF_PerformInventoryWithLocating_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventoryWithLocating (p0, p1, p2);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_PerformInventoryWithLocating' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("RF_PerformInventoryWithLocating", "(ZZZ)I", "GetRF_PerformInventoryWithLocating_ZZZHandler")]
		public override unsafe int RF_PerformInventoryWithLocating (bool p0, bool p1, bool p2)
			{
				// This ID is kept separate from the RF_PerformInventory ID because the method
				// names differ, even though the descriptors match.
				if (id_RF_PerformInventoryWithLocating_ZZZ == IntPtr.Zero)
					id_RF_PerformInventoryWithLocating_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryWithLocating", "(ZZZ)I");
				// Slots 0–2 take p0–p2 in order; swapping them would silently change which flag
				// Java receives.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// Uses the same exact-type dispatch rule as every other method in this class.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_PerformInventoryWithLocating_ZZZ, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventoryWithLocating", "(ZZZ)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_READ, whose descriptor is (IIILjava/lang/String;Z)I.
		/// </summary>
		static Delegate GetRF_READ_IIILjava_lang_String_ZHandler ()
		{
			if (cb_RF_READ_IIILjava_lang_String_Z == null)
				cb_RF_READ_IIILjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr, bool, int>) n_RF_READ_IIILjava_lang_String_Z);
			return cb_RF_READ_IIILjava_lang_String_Z;
		}
		/// <summary>
		/// Only the fourth Java argument is an object; the ints and the boolean arrive already
		/// converted.
		/// </summary>
		static int n_RF_READ_IIILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, IntPtr native_p3, bool p4)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The only conversion needed is turning the string handle into a managed string.
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			return __this.RF_READ (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_READ' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean']]"
		[Register ("RF_READ", "(IIILjava/lang/String;Z)I", "GetRF_READ_IIILjava_lang_String_ZHandler")]
		public override unsafe int RF_READ (int p0, int p1, int p2, string p3, bool p4)
			{
				// Caches the ID for the five-parameter RF_READ.
				if (id_RF_READ_IIILjava_lang_String_Z == IntPtr.Zero)
					id_RF_READ_IIILjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_READ", "(IIILjava/lang/String;Z)I");
				// Only p3 needs a local reference; the other arguments are primitives.
				IntPtr native_p3 = JNIEnv.NewString (p3);
				try {
					// Five slots in descriptor order: three ints, the string handle, then the
					// boolean.
					JValue* __args = stackalloc JValue [5];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (p1);
					__args [2] = new JValue (p2);
					// The handle goes at index 3, matching the position of the String in the
					// descriptor.
					__args [3] = new JValue (native_p3);
					__args [4] = new JValue (p4);
					int __ret;
					// The Java call happens inside the try, so the finally block runs whether it
					// returns or throws.
					if (GetType () == ThresholdType)
						__ret = JNIEnv.CallIntMethod (Handle, id_RF_READ_IIILjava_lang_String_Z, __args);
					else
						__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_READ", "(IIILjava/lang/String;Z)I"), __args);
					return __ret;
				} finally {
					// Releases the one local reference created for p3.
					JNIEnv.DeleteLocalRef (native_p3);
				}
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_RemoveSelection, which has no parameters.
		/// </summary>
		static Delegate GetRF_RemoveSelectionHandler ()
		{
			if (cb_RF_RemoveSelection == null)
				cb_RF_RemoveSelection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_RemoveSelection);
			return cb_RF_RemoveSelection;
		}
		/// <summary>
		/// Bridges a Java call to RF_RemoveSelection into the managed override.
		/// </summary>
		static int n_RF_RemoveSelection (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_RemoveSelection ();
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_RemoveSelection' and count(parameter)=0]"
		[Register ("RF_RemoveSelection", "()I", "GetRF_RemoveSelectionHandler")]
		public override unsafe int RF_RemoveSelection ()
			{
				// Resolves the ID once and reuses it.
				if (id_RF_RemoveSelection == IntPtr.Zero)
					id_RF_RemoveSelection = JNIEnv.GetMethodID (class_ref, "RF_RemoveSelection", "()I");
				// Calls through the cached ID for the exact type, or through ThresholdClass for
				// managed subclasses.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_RemoveSelection);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_RemoveSelection", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_ResetConfigToFactoryDefaults; the delegate is created once and cached.
		/// </summary>
		static Delegate GetRF_ResetConfigToFactoryDefaultsHandler ()
		{
			if (cb_RF_ResetConfigToFactoryDefaults == null)
				cb_RF_ResetConfigToFactoryDefaults = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_ResetConfigToFactoryDefaults);
			return cb_RF_ResetConfigToFactoryDefaults;
		}
		/// <summary>
		/// Entry point used when Java invokes this method on a managed subclass.
		/// </summary>
		static int n_RF_ResetConfigToFactoryDefaults (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_ResetConfigToFactoryDefaults ();
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_ResetConfigToFactoryDefaults' and count(parameter)=0]"
		[Register ("RF_ResetConfigToFactoryDefaults", "()I", "GetRF_ResetConfigToFactoryDefaultsHandler")]
		public override unsafe int RF_ResetConfigToFactoryDefaults ()
			{
				// Caches the method ID on first use.
				if (id_RF_ResetConfigToFactoryDefaults == IntPtr.Zero)
					id_RF_ResetConfigToFactoryDefaults = JNIEnv.GetMethodID (class_ref, "RF_ResetConfigToFactoryDefaults", "()I");
				// Uses the same dispatch choice as the other no-argument wrappers in this class.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_ResetConfigToFactoryDefaults);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_ResetConfigToFactoryDefaults", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_SetAccessTimeout, which takes a single int.
		/// </summary>
		static Delegate GetRF_SetAccessTimeout_IHandler ()
		{
			if (cb_RF_SetAccessTimeout_I == null)
				cb_RF_SetAccessTimeout_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetAccessTimeout_I);
			return cb_RF_SetAccessTimeout_I;
		}
		/// <summary>
		/// The int argument is passed through without conversion.
		/// </summary>
		static int n_RF_SetAccessTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetAccessTimeout (p0);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_SetAccessTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("RF_SetAccessTimeout", "(I)I", "GetRF_SetAccessTimeout_IHandler")]
		public override unsafe int RF_SetAccessTimeout (int p0)
			{
				if (id_RF_SetAccessTimeout_I == IntPtr.Zero)
					id_RF_SetAccessTimeout_I = JNIEnv.GetMethodID (class_ref, "RF_SetAccessTimeout", "(I)I");
				// A single primitive slot, so no local references need releasing.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The value of p0 reaches Java unchanged; this wrapper does no range checking of
				// its own.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_SetAccessTimeout_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetAccessTimeout", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_SetDutyCycle, which takes one int.
		/// </summary>
		static Delegate GetRF_SetDutyCycle_IHandler ()
		{
			if (cb_RF_SetDutyCycle_I == null)
				cb_RF_SetDutyCycle_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetDutyCycle_I);
			return cb_RF_SetDutyCycle_I;
		}
		/// <summary>
		/// Forwards the int parameter directly to the managed override.
		/// </summary>
		static int n_RF_SetDutyCycle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetDutyCycle (p0);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_SetDutyCycle' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("RF_SetDutyCycle", "(I)I", "GetRF_SetDutyCycle_IHandler")]
		public override unsafe int RF_SetDutyCycle (int p0)
			{
				// Cached once per process, like every other ID here.
				if (id_RF_SetDutyCycle_I == IntPtr.Zero)
					id_RF_SetDutyCycle_I = JNIEnv.GetMethodID (class_ref, "RF_SetDutyCycle", "(I)I");
				// Wraps p0 as the only argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_SetDutyCycle_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetDutyCycle", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_SetDwelltime, which takes one int.
		/// </summary>
		static Delegate GetRF_SetDwelltime_IHandler ()
		{
			if (cb_RF_SetDwelltime_I == null)
				cb_RF_SetDwelltime_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetDwelltime_I);
			return cb_RF_SetDwelltime_I;
		}
		/// <summary>
		/// Calls the managed override with the int received from Java.
		/// </summary>
		static int n_RF_SetDwelltime_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetDwelltime (p0);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_SetDwelltime' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("RF_SetDwelltime", "(I)I", "GetRF_SetDwelltime_IHandler")]
		public override unsafe int RF_SetDwelltime (int p0)
			{
				if (id_RF_SetDwelltime_I == IntPtr.Zero)
					id_RF_SetDwelltime_I = JNIEnv.GetMethodID (class_ref, "RF_SetDwelltime", "(I)I");
				// One primitive slot; p0 is passed through as given.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_SetDwelltime_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetDwelltime", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_SetInventorySessionTarget, which takes one int.
		/// </summary>
		static Delegate GetRF_SetInventorySessionTarget_IHandler ()
		{
			if (cb_RF_SetInventorySessionTarget_I == null)
				cb_RF_SetInventorySessionTarget_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetInventorySessionTarget_I);
			return cb_RF_SetInventorySessionTarget_I;
		}
		/// <summary>
		/// Bridges the Java call into the managed override.
		/// </summary>
		static int n_RF_SetInventorySessionTarget_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetInventorySessionTarget (p0);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='RF_SetInventorySessionTarget' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("RF_SetInventorySessionTarget", "(I)I", "GetRF_SetInventorySessionTarget_IHandler")]
		public override unsafe int RF_SetInventorySessionTarget (int p0)
			{
				// Caches the ID for the one-int overload.
				if (id_RF_SetInventorySessionTarget_I == IntPtr.Zero)
					id_RF_SetInventorySessionTarget_I = JNIEnv.GetMethodID (class_ref, "RF_SetInventorySessionTarget", "(I)I");
				// The int is wrapped unchanged; any interpretation of the value happens on the
				// Java side.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_RF_SetInventorySessionTarget_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetInventorySessionTarget", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_SetRFMode; the cached delegate takes env, this and one int, and returns
		/// an int.
		/// </summary>
		static Delegate GetRF_SetRFMode_IHandler ()
		{
			if (cb_RF_SetRFMode_I == null)
				cb_RF_SetRFMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRFMode_I);
			return cb_RF_SetRFMode_I;
		}
		/// <summary>
		/// Java-to-managed bridge for RF_SetRFMode.
		/// </summary>
		static int n_RF_SetRFMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Resolves the managed peer from the borrowed handle so that the virtual call below
			// reaches any override.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetRFMode (p0);
		}
#pragma warning restore 0169
	}
}
