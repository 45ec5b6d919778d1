/*
 * Exposes the radio-module operations of a Java reader object to managed code, and lets Java call
 * back into managed overrides of the same operations. Most operations here come as a trio. A
 * public override looks up and caches the Java method ID, packs its arguments into a JValue array
 * and invokes the Java method through JNI. A static n_ callback turns raw JNI handles back into a
 * Reader and managed values, then calls that override. A Get...Handler connector, named in the
 * Register attribute, builds and caches the callback's delegate in a static cb_ field. Java
 * strings created for arguments are deleted in a finally block after each call.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Cydevik.Sled {
	public partial class Reader : AbstractReader {
		/// <summary>
		/// The Register attribute ties this override to the Java method RF_GetRFMode with JNI
		/// signature "()I" (no arguments, int result) and names GetRF_GetRFModeHandler as the
		/// connector the runtime calls to get the native callback delegate.
		/// </summary>
		[Register ("RF_GetRFMode", "()I", "GetRF_GetRFModeHandler")]
		public override int RF_GetRFMode()
		{
			// IntPtr.Zero means the method ID has not been looked up yet, so the GetMethodID
			// lookup on class_ref runs only on the first call and later calls reuse the cached ID.
			if (id_RF_GetRFMode == IntPtr.Zero)
				id_RF_GetRFMode = JNIEnv.GetMethodID (class_ref, "RF_GetRFMode", "()I");
			// When the object's runtime type is exactly the bound type, a normal virtual JNI call
			// is enough; for a managed subclass the call is made nonvirtually on ThresholdClass so
			// that a Java-side dispatch cannot route back into the managed override and recurse.
			// The nonvirtual branch looks up its method ID on every call instead of caching it.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetRFMode);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetRFMode", "()I"));
		}

		/// <summary>
		/// Entry point used when Java invokes RF_GetRFMode on an object backed by managed code; the
		/// incoming handles are only borrowed, hence DoNotTransfer.
		/// </summary>
		static int n_RF_GetRFMode (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls through the virtual override, so a managed subclass's version runs if one
			// exists.
			return __this.RF_GetRFMode ();
		}

#pragma warning disable 0169
		/// <summary>
		/// The delegate is created once and kept in cb_RF_GetRFMode; its Func shape (JNI env, this,
		/// int result) has to match the "()I" signature or registration with the runtime would bind
		/// the wrong parameters.
		/// </summary>
		static Delegate GetRF_GetRFModeHandler ()
		{
			if (cb_RF_GetRFMode == null)
				cb_RF_GetRFMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetRFMode);
			return cb_RF_GetRFMode;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same lookup, cache and dispatch pattern as RF_GetRFMode, for the Java method
		/// RF_GetRadioPowerState with signature "()I".
		/// </summary>
		[Register ("RF_GetRadioPowerState", "()I", "GetRF_GetRadioPowerStateHandler")]
		public override int RF_GetRadioPowerState()
		{
			if (id_RF_GetRadioPowerState == IntPtr.Zero)
				id_RF_GetRadioPowerState = JNIEnv.GetMethodID (class_ref, "RF_GetRadioPowerState", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetRadioPowerState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetRadioPowerState", "()I"));
		}

		static int n_RF_GetRadioPowerState (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetRadioPowerState ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetRadioPowerStateHandler ()
		{
			if (cb_RF_GetRadioPowerState == null)
				cb_RF_GetRadioPowerState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetRadioPowerState);
			return cb_RF_GetRadioPowerState;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_GetRegion; the int from Java
		/// is returned unchanged.
		/// </summary>
		[Register ("RF_GetRegion", "()I", "GetRF_GetRegionHandler")]
		public override int RF_GetRegion()
		{
			if (id_RF_GetRegion == IntPtr.Zero)
				id_RF_GetRegion = JNIEnv.GetMethodID (class_ref, "RF_GetRegion", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetRegion);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetRegion", "()I"));
		}

		static int n_RF_GetRegion (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetRegion ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetRegionHandler ()
		{
			if (cb_RF_GetRegion == null)
				cb_RF_GetRegion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetRegion);
			return cb_RF_GetRegion;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_GetRssiTrackingState with
		/// signature "()I".
		/// </summary>
		[Register ("RF_GetRssiTrackingState", "()I", "GetRF_GetRssiTrackingStateHandler")]
		public override int RF_GetRssiTrackingState()
		{
			if (id_RF_GetRssiTrackingState == IntPtr.Zero)
				id_RF_GetRssiTrackingState = JNIEnv.GetMethodID (class_ref, "RF_GetRssiTrackingState", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetRssiTrackingState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetRssiTrackingState", "()I"));
		}

		static int n_RF_GetRssiTrackingState (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetRssiTrackingState ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetRssiTrackingStateHandler ()
		{
			if (cb_RF_GetRssiTrackingState == null)
				cb_RF_GetRssiTrackingState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetRssiTrackingState);
			return cb_RF_GetRssiTrackingState;
		}
#pragma warning restore 0169
		/// <summary>
		/// Unlike the int getters, this one returns a Java object: the signature's return type
		/// co/kr/cydevik/sled/SelectionCriterias is wrapped as the managed SelectionCriterias type.
		/// </summary>
		[Register ("RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;", "GetRF_GetSelectionHandler")]
		public override SelectionCriterias RF_GetSelection()
		{
			if (id_RF_GetSelection == IntPtr.Zero)
				id_RF_GetSelection = JNIEnv.GetMethodID (class_ref, "RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;");
			// TransferLocalRef hands the local reference returned by CallObjectMethod to the
			// managed wrapper, which takes ownership of it, so no explicit DeleteLocalRef is
			// needed here.
			if (GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Cydevik.Sled.SelectionCriterias>(JNIEnv.CallObjectMethod  (Handle, id_RF_GetSelection), JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Cydevik.Sled.SelectionCriterias>(JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSelection", "()Lco/kr/cydevik/sled/SelectionCriterias;")), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr n_RF_GetSelection (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is converted back into a JNI local reference, which is what the
			// Java caller receives as the object return value.
			return JNIEnv.ToLocalJniHandle (__this.RF_GetSelection ());
		}

#pragma warning disable 0169
		static Delegate GetRF_GetSelectionHandler ()
		{
			// The delegate returns IntPtr rather than int because the Java method returns an
			// object reference.
			if (cb_RF_GetSelection == null)
				cb_RF_GetSelection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_RF_GetSelection);
			return cb_RF_GetSelection;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_GetSelectionFlag.
		/// </summary>
		[Register ("RF_GetSelectionFlag", "()I", "GetRF_GetSelectionFlagHandler")]
		public override int RF_GetSelectionFlag()
		{
			if (id_RF_GetSelectionFlag == IntPtr.Zero)
				id_RF_GetSelectionFlag = JNIEnv.GetMethodID (class_ref, "RF_GetSelectionFlag", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetSelectionFlag);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSelectionFlag", "()I"));
		}

		static int n_RF_GetSelectionFlag (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetSelectionFlag ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetSelectionFlagHandler ()
		{
			if (cb_RF_GetSelectionFlag == null)
				cb_RF_GetSelectionFlag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetSelectionFlag);
			return cb_RF_GetSelectionFlag;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_GetSession with signature
		/// "()I".
		/// </summary>
		[Register ("RF_GetSession", "()I", "GetRF_GetSessionHandler")]
		public override int RF_GetSession()
		{
			if (id_RF_GetSession == IntPtr.Zero)
				id_RF_GetSession = JNIEnv.GetMethodID (class_ref, "RF_GetSession", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetSession);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSession", "()I"));
		}

		static int n_RF_GetSession (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetSession ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetSessionHandler ()
		{
			if (cb_RF_GetSession == null)
				cb_RF_GetSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetSession);
			return cb_RF_GetSession;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_GetSingulationControl.
		/// </summary>
		[Register ("RF_GetSingulationControl", "()I", "GetRF_GetSingulationControlHandler")]
		public override int RF_GetSingulationControl()
		{
			if (id_RF_GetSingulationControl == IntPtr.Zero)
				id_RF_GetSingulationControl = JNIEnv.GetMethodID (class_ref, "RF_GetSingulationControl", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetSingulationControl);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetSingulationControl", "()I"));
		}

		static int n_RF_GetSingulationControl (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetSingulationControl ();
		}

#pragma warning disable 0169
		static Delegate GetRF_GetSingulationControlHandler ()
		{
			if (cb_RF_GetSingulationControl == null)
				cb_RF_GetSingulationControl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetSingulationControl);
			return cb_RF_GetSingulationControl;
		}
#pragma warning restore 0169
		[Register ("RF_GetToggle", "()I", "GetRF_GetToggleHandler")]
		public override int RF_GetToggle()
		{
			if (id_RF_GetToggle == IntPtr.Zero)
				id_RF_GetToggle = JNIEnv.GetMethodID (class_ref, "RF_GetToggle", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_GetToggle);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_GetToggle", "()I"));
		}

		static int n_RF_GetToggle (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_GetToggle ();
		}

		#pragma warning disable 0169
		static Delegate GetRF_GetToggleHandler ()
		{
			if (cb_RF_GetToggle == null)
				cb_RF_GetToggle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_GetToggle);
			return cb_RF_GetToggle;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Binds RF_KILL with signature (String, String, boolean) returning int; the ID field and
		/// connector names encode that signature so overloads with other parameter types would get
		/// distinct fields.
		/// </summary>
		[Register ("RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_KILL(string p0, string p1, bool p2)
		{
			if (id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I");
			// Each managed string is copied into a new Java string local reference; these
			// references belong to this method and must be released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The try block guarantees both local references are deleted even if the Java call
			// throws.
			try {
				// Three slots, one per parameter in signature order: the two string references at
				// indexes 0 and 1, the boolean at index 2. The buffer lives on the stack and is
				// released when the method returns.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				int __ret;
			// Same virtual versus nonvirtual dispatch as the getters; the result is held in __ret
			// so the finally block can run before it is returned.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod  (Handle, id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_KILL", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
				return __ret;
			} finally {
				// Deleting local references keeps the JVM's local reference table from filling up
				// when this is called many times in a loop on one thread.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Java-to-managed entry for RF_KILL; the string handles belong to the Java caller's frame,
		/// so they are read with DoNotTransfer and not deleted here.
		/// </summary>
		static int n_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.RF_KILL (p0, p1, p2);
		}

#pragma warning disable 0169
		static Delegate GetRF_KILL_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			// The Func type lists env, this, two string handles and the boolean, then the int
			// result, mirroring the JNI signature one to one.
			if (cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
		}
#pragma warning restore 0169
		/// <summary>
		/// Binds RF_LOCK with signature (String, String, String, boolean) returning int; it follows
		/// the RF_KILL marshaling with one more string.
		/// </summary>
		[Register ("RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_LOCK(string p0, string p1, string p2, bool p3)
		{
			if (id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I");
			// Three Java string local references are created here and all three are released in
			// the finally block below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Four slots in signature order: strings at 0 to 2, the boolean at 3. Reordering
				// these would pass values to the wrong Java parameters without any error.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (p3);
				int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod  (Handle, id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_LOCK", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
				return __ret;
			} finally {
				// Releases the three string references in the order they were created; the order
				// itself has no effect on the result.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Converts each borrowed Java string handle to a managed string before dispatching to the
		/// virtual RF_LOCK.
		/// </summary>
		static int n_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return __this.RF_LOCK (p0, p1, p2, p3);
		}

#pragma warning disable 0169
		static Delegate GetRF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			// Six inputs (env, this, three string handles, boolean) and an int result, matching
			// the RF_LOCK signature.
			if (cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_ModuleReboot with no arguments
		/// and an int result.
		/// </summary>
		[Register ("RF_ModuleReboot", "()I", "GetRF_ModuleRebootHandler")]
		public override int RF_ModuleReboot()
		{
			if (id_RF_ModuleReboot == IntPtr.Zero)
				id_RF_ModuleReboot = JNIEnv.GetMethodID (class_ref, "RF_ModuleReboot", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_ModuleReboot);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_ModuleReboot", "()I"));
		}

		static int n_RF_ModuleReboot (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_ModuleReboot ();
		}

#pragma warning disable 0169
		static Delegate GetRF_ModuleRebootHandler ()
		{
			if (cb_RF_ModuleReboot == null)
				cb_RF_ModuleReboot = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_ModuleReboot);
			return cb_RF_ModuleReboot;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds RF_PerformInventory with three boolean arguments, signature "(ZZZ)I". Booleans are
		/// passed by value in the JValue array, so no Java references are created and no
		/// try/finally is needed.
		/// </summary>
		[Register ("RF_PerformInventory", "(ZZZ)I", "GetRF_PerformInventory_ZZZHandler")]
		public override unsafe int RF_PerformInventory(bool p0, bool p1, bool p2)
		{
			if (id_RF_PerformInventory_ZZZ == IntPtr.Zero)
				id_RF_PerformInventory_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventory", "(ZZZ)I");
			// Arguments are placed at indexes 0, 1 and 2 in the same order as p0, p1 and p2.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventory_ZZZ, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventory", "(ZZZ)I"), __args);
		}

		/// <summary>
		/// Booleans arrive already converted, so the callback only needs to resolve the Reader from
		/// native__this.
		/// </summary>
		static int n_RF_PerformInventory_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventory (p0, p1, p2);
		}

#pragma warning disable 0169
		static Delegate GetRF_PerformInventory_ZZZHandler ()
		{
			if (cb_RF_PerformInventory_ZZZ == null)
				cb_RF_PerformInventory_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool, bool, int>) n_RF_PerformInventory_ZZZ);
			return cb_RF_PerformInventory_ZZZ;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds RF_PerformInventoryForLocating, which takes one String and returns int.
		/// </summary>
		[Register ("RF_PerformInventoryForLocating", "(Ljava/lang/String;)I", "GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler")]
		public override unsafe int RF_PerformInventoryForLocating(string p0)
		{
			if (id_RF_PerformInventoryForLocating_Ljava_lang_String_ == IntPtr.Zero)
				id_RF_PerformInventoryForLocating_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryForLocating", "(Ljava/lang/String;)I");
			// The single string argument becomes one local reference that the finally block
			// deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A one-slot argument buffer for the string reference.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventoryForLocating_Ljava_lang_String_, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventoryForLocating", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				// Runs whether the Java call returns or throws, so the string reference is always
				// freed.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static int n_RF_PerformInventoryForLocating_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string handle is borrowed from the Java caller and is not deleted after
			// conversion.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventoryForLocating (p0);
		}

#pragma warning disable 0169
		static Delegate GetRF_PerformInventoryForLocating_Ljava_lang_String_Handler ()
		{
			if (cb_RF_PerformInventoryForLocating_Ljava_lang_String_ == null)
				cb_RF_PerformInventoryForLocating_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_PerformInventoryForLocating_Ljava_lang_String_);
			return cb_RF_PerformInventoryForLocating_Ljava_lang_String_;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same three-boolean marshaling as RF_PerformInventory, bound to the Java method
		/// RF_PerformInventoryWithLocating with signature "(ZZZ)I".
		/// </summary>
		[Register ("RF_PerformInventoryWithLocating", "(ZZZ)I", "GetRF_PerformInventoryWithLocating_ZZZHandler")]
		public override unsafe int RF_PerformInventoryWithLocating(bool p0, bool p1, bool p2)
		{
			if (id_RF_PerformInventoryWithLocating_ZZZ == IntPtr.Zero)
				id_RF_PerformInventoryWithLocating_ZZZ = JNIEnv.GetMethodID (class_ref, "RF_PerformInventoryWithLocating", "(ZZZ)I");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_PerformInventoryWithLocating_ZZZ, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_PerformInventoryWithLocating", "(ZZZ)I"), __args);
		}

		static int n_RF_PerformInventoryWithLocating_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_PerformInventoryWithLocating (p0, p1, p2);
		}

#pragma warning disable 0169
		static Delegate GetRF_PerformInventoryWithLocating_ZZZHandler ()
		{
			if (cb_RF_PerformInventoryWithLocating_ZZZ == null)
				cb_RF_PerformInventoryWithLocating_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool, bool, int>) n_RF_PerformInventoryWithLocating_ZZZ);
			return cb_RF_PerformInventoryWithLocating_ZZZ;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds RF_READ with signature (int, int, int, String, boolean) returning int; only the
		/// string needs a Java reference, the ints and boolean go into the array by value.
		/// </summary>
		[Register ("RF_READ", "(IIILjava/lang/String;Z)I", "GetRF_READ_IIILjava_lang_String_ZHandler")]
		public override unsafe int RF_READ(int p0, int p1, int p2, string p3, bool p4)
		{
			if (id_RF_READ_IIILjava_lang_String_Z == IntPtr.Zero)
				id_RF_READ_IIILjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_READ", "(IIILjava/lang/String;Z)I");
			// p3 is the only argument that creates a local reference, so it is the only one
			// released in the finally block.
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Five slots in signature order: the ints at 0 to 2, the string reference at 3 and
				// the boolean at 4.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4);
				int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod  (Handle, id_RF_READ_IIILjava_lang_String_Z, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_READ", "(IIILjava/lang/String;Z)I"), __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// The native parameter list keeps the ints and boolean as plain values and only the string
		/// as a handle, matching the Func type used in the connector below.
		/// </summary>
		static int n_RF_READ_IIILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, IntPtr native_p3, bool p4)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			return __this.RF_READ (p0, p1, p2, p3, p4);
		}

#pragma warning disable 0169
		static Delegate GetRF_READ_IIILjava_lang_String_ZHandler ()
		{
			if (cb_RF_READ_IIILjava_lang_String_Z == null)
				cb_RF_READ_IIILjava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr, bool, int>) n_RF_READ_IIILjava_lang_String_Z);
			return cb_RF_READ_IIILjava_lang_String_Z;
		}
#pragma warning restore 0169
		/// <summary>
		/// Same pattern as RF_GetRFMode, bound to the Java method RF_RemoveSelection with signature
		/// "()I".
		/// </summary>
		[Register ("RF_RemoveSelection", "()I", "GetRF_RemoveSelectionHandler")]
		public override int RF_RemoveSelection()
		{
			if (id_RF_RemoveSelection == IntPtr.Zero)
				id_RF_RemoveSelection = JNIEnv.GetMethodID (class_ref, "RF_RemoveSelection", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod  (Handle, id_RF_RemoveSelection);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_RemoveSelection", "()I"));
		}

		static int n_RF_RemoveSelection (IntPtr jnienv, IntPtr native__this)
		{
			Reader __this = Java.Lang.Object.GetObject<Cydevik.Sled.Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RF_RemoveSelection ();
		}

#pragma warning disable 0169
		static Delegate GetRF_RemoveSelectionHandler ()
		{
			if (cb_RF_RemoveSelection == null)
				cb_RF_RemoveSelection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_RemoveSelection);
			return cb_RF_RemoveSelection;
		}
#pragma warning restore 0169
#pragma warning disable 0169
		/// <summary>
		/// Connector for RF_ResetConfigToFactoryDefaults: it lazily builds one delegate over the
		/// n_RF_ResetConfigToFactoryDefaults callback, shaped as env, this and int result, and
		/// returns the cached delegate on later calls.
		/// </summary>
		static Delegate GetRF_ResetConfigToFactoryDefaultsHandler ()
		{
			if (cb_RF_ResetConfigToFactoryDefaults == null)
				cb_RF_ResetConfigToFactoryDefaults = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_ResetConfigToFactoryDefaults);
			return cb_RF_ResetConfigToFactoryDefaults;
		}
		#pragma warning restore 0169
	}
}
