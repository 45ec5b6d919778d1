/*
 * Binds a set of int-returning Java reader methods to managed overrides on BTReader, in both
 * directions across JNI. Each Java method gets three members: a handler getter that lazily builds
 * and caches a delegate, a static n_ entry point through which Java calls into a managed override,
 * and a public override that calls the Java implementation. The overrides share per-method cached
 * method IDs and handler delegates held in static id_ and cb_ fields. String arguments become JNI
 * local references that are deleted in a finally block after the call.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Cydevik {
	namespace Sled {
		public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Android.Runtime.IJavaObject, global::Cydevik.Sled.IBluetoothManager {
			/// <summary>
			/// The Register attribute ties this override to the Java method name, its JNI signature
			/// "(I)I" (one int in, int out) and the name of the handler getter used to hook Java
			/// calls into managed overrides; if the signature changes, it must change here and in
			/// both GetMethodID strings below.
			/// </summary>
			[global::Android.Runtime.Register ("RF_SetRFMode", "(I)I", "GetRF_SetRFMode_IHandler")]
			public override unsafe int RF_SetRFMode (int p0)
			{
				// The method ID is looked up once on first use and kept in a static field, so
				// later calls skip the JNI lookup.
				if (id_RF_SetRFMode_I == IntPtr.Zero)
					id_RF_SetRFMode_I = JNIEnv.GetMethodID (class_ref, "RF_SetRFMode", "(I)I");
				// The argument array lives on the stack and disappears when the method returns, so
				// it needs no freeing; its length must equal the parameter count in the signature.
				JValue* __args = stackalloc JValue [1];
				// Slot order must match the signature order, because JNI reads the arguments by
				// position.
				__args [0] = new JValue (p0);
				int __rm;
				// When the runtime type equals ThresholdType, a normal virtual JNI call is made
				// with the cached ID; otherwise the instance is a managed subclass, and a
				// non-virtual call on ThresholdClass reaches the Java implementation directly
				// instead of dispatching back into the subclass override and recursing.
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetRFMode_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRFMode", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Named by the Register attribute on RF_SetRadioPowerState; it returns the delegate
			/// that Java calls are routed through, creating it only on the first request and
			/// handing back the same instance afterwards.
			/// </summary>
			static Delegate GetRF_SetRadioPowerState_IHandler ()
			{
				if (cb_RF_SetRadioPowerState_I == null)
					cb_RF_SetRadioPowerState_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRadioPowerState_I);
				return cb_RF_SetRadioPowerState_I;
			}

			/// <summary>
			/// Java-to-managed entry point: it turns the raw Java this handle into its managed
			/// BTReader peer and calls the virtual method, so a managed subclass override runs when
			/// Java invokes the method.
			/// </summary>
			static int n_RF_SetRadioPowerState_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				// DoNotTransfer leaves ownership of the incoming handle with the JNI caller, so
				// the managed side does not delete that reference.
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RF_SetRadioPowerState (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetRadioPowerState", "(I)I", "GetRF_SetRadioPowerState_IHandler")]
			public override unsafe int RF_SetRadioPowerState (int p0)
			{
				// Same caching, argument and dispatch pattern as RF_SetRFMode, for the Java method
				// RF_SetRadioPowerState with signature "(I)I".
				if (id_RF_SetRadioPowerState_I == IntPtr.Zero)
					id_RF_SetRadioPowerState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRadioPowerState", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetRadioPowerState_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRadioPowerState", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for RF_SetRegion; the delegate is cached in a static field so the
			/// runtime reuses one instance.
			/// </summary>
			static Delegate GetRF_SetRegion_IHandler ()
			{
				if (cb_RF_SetRegion_I == null)
					cb_RF_SetRegion_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRegion_I);
				return cb_RF_SetRegion_I;
			}

			/// <summary>
			/// Example: a subclass overrides RF_SetRegion, and Java calls it with 5; this method
			/// resolves the peer and calls the override with 5, and if the override calls
			/// base.RF_SetRegion(5), GetType() differs from ThresholdType, so the non-virtual
			/// branch reaches the Java code without looping back.
			/// </summary>
			static int n_RF_SetRegion_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RF_SetRegion (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetRegion", "(I)I", "GetRF_SetRegion_IHandler")]
			public override unsafe int RF_SetRegion (int p0)
			{
				// The cached ID is tied to class_ref and the exact "(I)I" signature; a mismatch
				// with the Java method would make the lookup fail.
				if (id_RF_SetRegion_I == IntPtr.Zero)
					id_RF_SetRegion_I = JNIEnv.GetMethodID (class_ref, "RF_SetRegion", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetRegion_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRegion", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			static Delegate GetRF_SetRssiTrackingState_IHandler ()
			{
				// The delegate is created only when the cached field is still null; later calls
				// return the stored delegate.
				if (cb_RF_SetRssiTrackingState_I == null)
					cb_RF_SetRssiTrackingState_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRssiTrackingState_I);
				return cb_RF_SetRssiTrackingState_I;
			}

			static int n_RF_SetRssiTrackingState_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The int result of the managed method is passed straight back to Java as the JNI
				// return value.
				return __this.RF_SetRssiTrackingState (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetRssiTrackingState", "(I)I", "GetRF_SetRssiTrackingState_IHandler")]
			public override unsafe int RF_SetRssiTrackingState (int p0)
			{
				// Same one-int pattern as the other setters; the Java int return value is passed
				// back unchanged.
				if (id_RF_SetRssiTrackingState_I == IntPtr.Zero)
					id_RF_SetRssiTrackingState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRssiTrackingState", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetRssiTrackingState_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRssiTrackingState", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for the only method here whose argument is a Java object; its
			/// delegate receives that argument as an IntPtr handle.
			/// </summary>
			static Delegate GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler ()
			{
				if (cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ == null)
					cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_);
				return cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
			}

			static int n_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the raw argument handle into its managed SelectionCriterias wrapper
				// before calling the override; DoNotTransfer leaves that reference owned by the
				// caller.
				global::Cydevik.Sled.SelectionCriterias p0 = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.SelectionCriterias> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.RF_SetSelection (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// "Lco/kr/cydevik/sled/SelectionCriterias;" is the Java class path of the parameter.
			/// The managed namespace differs from it, so this signature, not the C# type name,
			/// decides which Java method is bound.
			/// </summary>
			[global::Android.Runtime.Register ("RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I", "GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler")]
			public override unsafe int RF_SetSelection (global::Cydevik.Sled.SelectionCriterias p0)
			{
				if (id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ == IntPtr.Zero)
					id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ = JNIEnv.GetMethodID (class_ref, "RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I");
				JValue* __args = stackalloc JValue [1];
				// A JValue built from a Java object wrapper carries the object's handle, so no
				// local reference is created here and none needs deleting.
				__args [0] = new JValue (p0);
				int __rm;
				// Both branches pass the same one-slot argument array; only the method ID and the
				// call style differ.
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for RF_SetSelectionFlag, following the one-int pattern of the other
			/// setters.
			/// </summary>
			static Delegate GetRF_SetSelectionFlag_IHandler ()
			{
				if (cb_RF_SetSelectionFlag_I == null)
					cb_RF_SetSelectionFlag_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetSelectionFlag_I);
				return cb_RF_SetSelectionFlag_I;
			}

			static int n_RF_SetSelectionFlag_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The override runs on the managed peer, so a subclass can intercept the Java call
				// here.
				return __this.RF_SetSelectionFlag (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetSelectionFlag", "(I)I", "GetRF_SetSelectionFlag_IHandler")]
			public override unsafe int RF_SetSelectionFlag (int p0)
			{
				// The method ID is resolved against class_ref on first use and stored for later
				// calls.
				if (id_RF_SetSelectionFlag_I == IntPtr.Zero)
					id_RF_SetSelectionFlag_I = JNIEnv.GetMethodID (class_ref, "RF_SetSelectionFlag", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetSelectionFlag_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSelectionFlag", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for RF_SetSession, built lazily and cached like the others.
			/// </summary>
			static Delegate GetRF_SetSession_IHandler ()
			{
				if (cb_RF_SetSession_I == null)
					cb_RF_SetSession_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetSession_I);
				return cb_RF_SetSession_I;
			}

			static int n_RF_SetSession_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				// The peer lookup gives back the managed object that wraps the same Java instance.
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RF_SetSession (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetSession", "(I)I", "GetRF_SetSession_IHandler")]
			public override unsafe int RF_SetSession (int p0)
			{
				// Same lazy lookup of the "(I)I" method ID as the other single-int setters.
				if (id_RF_SetSession_I == IntPtr.Zero)
					id_RF_SetSession_I = JNIEnv.GetMethodID (class_ref, "RF_SetSession", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetSession_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSession", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// The delegate type takes three ints after the two JNI pointers, matching the "(III)I"
			/// signature.
			/// </summary>
			static Delegate GetRF_SetSingulationControl_IIIHandler ()
			{
				if (cb_RF_SetSingulationControl_III == null)
					cb_RF_SetSingulationControl_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, int>) n_RF_SetSingulationControl_III);
				return cb_RF_SetSingulationControl_III;
			}

			static int n_RF_SetSingulationControl_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The three ints are forwarded in the same order Java passed them.
				return __this.RF_SetSingulationControl (p0, p1, p2);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetSingulationControl", "(III)I", "GetRF_SetSingulationControl_IIIHandler")]
			public override unsafe int RF_SetSingulationControl (int p0, int p1, int p2)
			{
				// The signature "(III)I" means three int parameters and an int return.
				if (id_RF_SetSingulationControl_III == IntPtr.Zero)
					id_RF_SetSingulationControl_III = JNIEnv.GetMethodID (class_ref, "RF_SetSingulationControl", "(III)I");
				// Three slots, one per int; for a call (1, 2, 3), slot 0 gets 1, slot 1 gets 2 and
				// slot 2 gets 3, matching the order in the signature.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetSingulationControl_III, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSingulationControl", "(III)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for RF_SetToggle, cached after its first creation.
			/// </summary>
			static Delegate GetRF_SetToggle_IHandler ()
			{
				if (cb_RF_SetToggle_I == null)
					cb_RF_SetToggle_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetToggle_I);
				return cb_RF_SetToggle_I;
			}

			static int n_RF_SetToggle_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RF_SetToggle (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_SetToggle", "(I)I", "GetRF_SetToggle_IHandler")]
			public override unsafe int RF_SetToggle (int p0)
			{
				// Same single-int dispatch as the other setters; only the method name differs.
				if (id_RF_SetToggle_I == IntPtr.Zero)
					id_RF_SetToggle_I = JNIEnv.GetMethodID (class_ref, "RF_SetToggle", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				int __rm;
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_SetToggle_I, __args);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetToggle", "(I)I"), __args);
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler for a method with no arguments, so the delegate takes only the JNI
			/// environment and this handle.
			/// </summary>
			static Delegate GetRF_StopInventoryHandler ()
			{
				if (cb_RF_StopInventory == null)
					cb_RF_StopInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_StopInventory);
				return cb_RF_StopInventory;
			}

			/// <summary>
			/// With no parameters to convert, the entry point only resolves the peer and calls the
			/// override.
			/// </summary>
			static int n_RF_StopInventory (IntPtr jnienv, IntPtr native__this)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RF_StopInventory ();
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature "()I" has no parameters, so this override needs no unsafe block or
			/// argument array.
			/// </summary>
			[global::Android.Runtime.Register ("RF_StopInventory", "()I", "GetRF_StopInventoryHandler")]
			public override int RF_StopInventory ()
			{
				if (id_RF_StopInventory == IntPtr.Zero)
					id_RF_StopInventory = JNIEnv.GetMethodID (class_ref, "RF_StopInventory", "()I");
				int __rm;
				// With no arguments to pass, the call overloads without an argument pointer are
				// used.
				if (GetType () == ThresholdType)
					__rm = JNIEnv.CallIntMethod  (Handle, id_RF_StopInventory);
				else
					__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_StopInventory", "()I"));
				return __rm;
			}

#pragma warning disable 0169
			/// <summary>
			/// Handler getter for the string-argument method; the string reaches the entry point as
			/// a raw Java string handle.
			/// </summary>
			static Delegate GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler ()
			{
				if (cb_RF_UpdateRFIDFirmware_Ljava_lang_String_ == null)
					cb_RF_UpdateRFIDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_UpdateRFIDFirmware_Ljava_lang_String_);
				return cb_RF_UpdateRFIDFirmware_Ljava_lang_String_;
			}

			static int n_RF_UpdateRFIDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Java string is copied into a managed string; DoNotTransfer leaves the Java
				// reference to the caller, so nothing is deleted here.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.RF_UpdateRFIDFirmware (p0);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I", "GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler")]
			public override unsafe int RF_UpdateRFIDFirmware (string p0)
			{
				if (id_RF_UpdateRFIDFirmware_Ljava_lang_String_ == IntPtr.Zero)
					id_RF_UpdateRFIDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I");
				// NewString makes a Java string and returns a JNI local reference, which this
				// method owns until the finally block deletes it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// The try starts after the string is created, so the finally block deletes a
				// reference that already exists.
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					int __rm;
					if (GetType () == ThresholdType)
						__rm = JNIEnv.CallIntMethod  (Handle, id_RF_UpdateRFIDFirmware_Ljava_lang_String_, __args);
					else
						__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I"), __args);
					// The return value is read before the finally block runs, so deleting the
					// string does not affect the result.
					return __rm;
				} finally {
					// Runs on both normal return and exception; without it, each call would leave
					// a local reference behind until the thread returns to Java.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Delegate shape: two ints, two string handles as IntPtr, a bool, then the int result,
			/// after the JNI environment and this pointers.
			/// </summary>
			static Delegate GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler ()
			{
				if (cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z == null)
					cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr, IntPtr, bool, int>) n_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z);
				return cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
			}

			static int n_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, IntPtr native_p3, bool p4)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Each string handle is converted separately; both stay owned by the Java caller.
				string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
				string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
				return __this.RF_WRITE (p0, p1, p2, p3, p4);
			}
#pragma warning restore 0169

			/// <summary>
			/// The signature reads: int, int, String, String, boolean, returning int; "Z" is JNI's
			/// code for boolean.
			/// </summary>
			[global::Android.Runtime.Register ("RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler")]
			public override unsafe int RF_WRITE (int p0, int p1, string p2, string p3, bool p4)
			{
				if (id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I");
				// Two local references are created here, one per string argument, and both are
				// deleted in the finally block.
				IntPtr native_p2 = JNIEnv.NewString (p2);
				IntPtr native_p3 = JNIEnv.NewString (p3);
				try {
					// Five slots in signature order: the two ints, the two string handles, then
					// the bool.
					JValue* __args = stackalloc JValue [5];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (p1);
					__args [2] = new JValue (native_p2);
					__args [3] = new JValue (native_p3);
					__args [4] = new JValue (p4);
					int __rm;
					if (GetType () == ThresholdType)
						__rm = JNIEnv.CallIntMethod  (Handle, id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z, __args);
					else
						__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I"), __args);
					return __rm;
				} finally {
					// Both string references are released whether the Java call returns or throws.
					JNIEnv.DeleteLocalRef (native_p2);
					JNIEnv.DeleteLocalRef (native_p3);
				}
			}

#pragma warning disable 0169
			static Delegate GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler ()
			{
				// Two string handles and a bool follow the JNI pointers in the delegate type,
				// matching "(Ljava/lang/String;Ljava/lang/String;Z)I".
				if (cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z == null)
					cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z);
				return cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
			}

			static int n_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				// The converted strings and the bool go to the managed override in their original
				// order.
				return __this.RF_WriteAccessPassword (p0, p1, p2);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
			public override unsafe int RF_WriteAccessPassword (string p0, string p1, bool p2)
			{
				if (id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
				// The first string becomes a local reference owned by this method until the
				// finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					// Three slots: the two string handles, then the bool.
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					__args [2] = new JValue (p2);
					int __rm;
					if (GetType () == ThresholdType)
						__rm = JNIEnv.CallIntMethod  (Handle, id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
					else
						__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteAccessPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
					return __rm;
				} finally {
					// Both references are deleted after the call so repeated writes do not pile up
					// local references.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

#pragma warning disable 0169
			static Delegate GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler ()
			{
				// Same delegate shape as for RF_WriteAccessPassword; only the target entry point
				// differs.
				if (cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z == null)
					cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z);
				return cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
			}

			static int n_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
			{
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				// Returns the override's int result to the Java caller unchanged.
				return __this.RF_WriteKillPassword (p0, p1, p2);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_ZHandler")]
			public override unsafe int RF_WriteKillPassword (string p0, string p1, bool p2)
			{
				// The method ID is cached on first use, the same as for the other write methods.
				if (id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I");
				// Creates one local reference per string argument, released in the finally block
				// below.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					// The bool goes into the last slot, matching the trailing "Z" in the
					// signature.
					__args [2] = new JValue (p2);
					int __rm;
					if (GetType () == ThresholdType)
						__rm = JNIEnv.CallIntMethod  (Handle, id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z, __args);
					else
						__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteKillPassword", "(Ljava/lang/String;Ljava/lang/String;Z)I"), __args);
					return __rm;
				} finally {
					// Deleting the references after the call keeps the local reference count flat
					// across repeated calls.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// The delegate takes an int, two string handles and a bool, matching
			/// "(ILjava/lang/String;Ljava/lang/String;Z)I".
			/// </summary>
			static Delegate GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler ()
			{
				if (cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z == null)
					cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, bool, int>) n_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z);
				return cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
			}

			static int n_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, bool p3)
			{
				// Resolves the managed peer for the Java instance before converting the string
				// arguments.
				global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
				// Arguments are forwarded as int, string, string, bool, in the same order as the
				// Java signature.
				return __this.RF_WriteTagID (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WriteTagID_ILjava_lang_String_Ljava_lang_String_ZHandler")]
			public override unsafe int RF_WriteTagID (int p0, string p1, string p2, bool p3)
			{
				if (id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
					id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I");
				// Only the two string arguments need local references; the int and the bool are
				// passed by value.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				IntPtr native_p2 = JNIEnv.NewString (p2);
				try {
					// Four slots: the int, the two string handles, then the bool.
					JValue* __args = stackalloc JValue [4];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (native_p1);
					__args [2] = new JValue (native_p2);
					__args [3] = new JValue (p3);
					int __rm;
					if (GetType () == ThresholdType)
						__rm = JNIEnv.CallIntMethod  (Handle, id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z, __args);
					else
						__rm = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WriteTagID", "(ILjava/lang/String;Ljava/lang/String;Z)I"), __args);
					return __rm;
				} finally {
					// The finally block deletes both string references, including when the Java
					// call throws.
					JNIEnv.DeleteLocalRef (native_p1);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}
	}
}
