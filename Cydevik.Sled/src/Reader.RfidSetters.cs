/*
 * Connects a set of RFID reader operations on a Java `Reader` object to C#, in both directions,
 * and each operation returns a Java `int`. In the outbound direction, a public override resolves a
 * JNI method ID, packs its arguments into `JValue` slots and calls into Java. In the inbound
 * direction, Java invokes a native method whose delegate comes from a `Get…Handler` method. That
 * static `n_…` callback then finds the managed peer and calls the virtual C# method, so a C#
 * subclass's override runs. The static `id_…` method-ID fields and `cb_…` delegate fields are
 * filled lazily on first use, so no setup call order is required.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Cydevik.Sled
{
	public partial class Reader
	{
		/// <summary>
		/// Inbound entry for the no-argument reset. The runtime passes the JNI environment pointer
		/// and the Java object's handle. The peer lookup maps that handle back to the managed
		/// `Reader`, and the call goes through the virtual method so that a subclass override is
		/// the one that runs.
		/// </summary>
		unsafe static int
		n_RF_ResetConfigToFactoryDefaults (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` tells the lookup not to take ownership of `native__this`, because
			// that reference belongs to the calling JNI frame. The trailing `!` only silences the
			// nullable warning and performs no runtime check.
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_ResetConfigToFactoryDefaults ();
		}

		/// <summary>
		/// The attribute's three arguments are the Java method name, the JNI signature and the
		/// connector. The signature `()I` means no parameters and an `int` result. The connector is
		/// the name of the static method that supplies the delegate for native registration. These
		/// strings are matched at runtime, so a typo fails only when the method is bound or called.
		/// </summary>
		[Register ("RF_ResetConfigToFactoryDefaults", "()I", "GetRF_ResetConfigToFactoryDefaultsHandler")]
		public override unsafe int RF_ResetConfigToFactoryDefaults ()
		{
			// A zero ID means the method has not been looked up yet. It is then resolved once
			// against `class_ref` and kept in the static field for all later calls.
			if (id_RF_ResetConfigToFactoryDefaults == IntPtr.Zero)
				id_RF_ResetConfigToFactoryDefaults = JNIEnv.GetMethodID (class_ref, "RF_ResetConfigToFactoryDefaults", "()I");
			// When the object is exactly the bound type, a virtual JNI call is enough. For a C#
			// subclass, the Java side's virtual dispatch would route straight back into the
			// managed override, so a `base` call from that override would recurse forever. The
			// non-virtual call on `ThresholdClass` runs the Java implementation instead. The
			// method ID on this branch is looked up on every call and is not cached.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_ResetConfigToFactoryDefaults);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_ResetConfigToFactoryDefaults", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the `Register` attribute. The delegate type `Func&lt;IntPtr, IntPtr,
		/// int, int&gt;` stands for the JNI environment, the Java `this`, one `jint` argument and
		/// the `jint` result, which is the shape of the `(I)I` signature.
		/// </summary>
		static Delegate GetRF_SetAccessTimeout_IHandler ()
		{
			// The wrapped delegate is created once and stored in `cb_RF_SetAccessTimeout_I`, so
			// every registration reuses the same instance.
			if (cb_RF_SetAccessTimeout_I == null)
				cb_RF_SetAccessTimeout_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetAccessTimeout_I);
			return cb_RF_SetAccessTimeout_I;
		}

		/// <summary>
		/// The Java `int` arrives as a plain `int`, so no conversion is needed before it is
		/// forwarded to the virtual method.
		/// </summary>
		static int n_RF_SetAccessTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetAccessTimeout (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetAccessTimeout", "(I)I", "GetRF_SetAccessTimeout_IHandler")]
		public override unsafe int RF_SetAccessTimeout (int p0)
		{
			if (id_RF_SetAccessTimeout_I == IntPtr.Zero)
				id_RF_SetAccessTimeout_I = JNIEnv.GetMethodID (class_ref, "RF_SetAccessTimeout", "(I)I");
			// `stackalloc` reserves one `JValue` per Java parameter on the stack. That memory is
			// released when the method returns and involves no garbage collection, which is why
			// the method is `unsafe`.
			JValue* __args = stackalloc JValue [1];
			// The slot index must match the parameter's position in the JNI signature. Here the
			// single `int` goes into slot 0.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetAccessTimeout_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetAccessTimeout", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Same lazy connector pattern as the access-timeout handler, here feeding the `(I)I`
		/// duty-cycle callback.
		/// </summary>
		static Delegate GetRF_SetDutyCycle_IHandler ()
		{
			if (cb_RF_SetDutyCycle_I == null)
				cb_RF_SetDutyCycle_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetDutyCycle_I);
			return cb_RF_SetDutyCycle_I;
		}

		/// <summary>
		/// The override's `int` result is handed back to Java unchanged as the native return value.
		/// </summary>
		static int n_RF_SetDutyCycle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetDutyCycle (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetDutyCycle", "(I)I", "GetRF_SetDutyCycle_IHandler")]
		public override unsafe int RF_SetDutyCycle (int p0)
		{
			// The ID is resolved against `class_ref`, while the non-virtual branch below resolves
			// against `ThresholdClass`. The two lookups serve different dispatch paths.
			if (id_RF_SetDutyCycle_I == IntPtr.Zero)
				id_RF_SetDutyCycle_I = JNIEnv.GetMethodID (class_ref, "RF_SetDutyCycle", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetDutyCycle_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetDutyCycle", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for the dwell-time callback in `cb_RF_SetDwelltime_I`.
		/// </summary>
		static Delegate GetRF_SetDwelltime_IHandler ()
		{
			if (cb_RF_SetDwelltime_I == null)
				cb_RF_SetDwelltime_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetDwelltime_I);
			return cb_RF_SetDwelltime_I;
		}

		/// <summary>
		/// Forwards the Java `int` to the virtual `RF_SetDwelltime`, so a C# subclass's value
		/// handling applies to calls made from Java.
		/// </summary>
		static int n_RF_SetDwelltime_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetDwelltime (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetDwelltime", "(I)I", "GetRF_SetDwelltime_IHandler")]
		public override unsafe int RF_SetDwelltime (int p0)
		{
			if (id_RF_SetDwelltime_I == IntPtr.Zero)
				id_RF_SetDwelltime_I = JNIEnv.GetMethodID (class_ref, "RF_SetDwelltime", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Exact-type test as in the other setters: a plain `Reader` gets a virtual call, and a
			// subclass gets a non-virtual call to the Java code.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetDwelltime_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetDwelltime", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the session-target callback delegate for `(I)I`.
		/// </summary>
		static Delegate GetRF_SetInventorySessionTarget_IHandler ()
		{
			if (cb_RF_SetInventorySessionTarget_I == null)
				cb_RF_SetInventorySessionTarget_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetInventorySessionTarget_I);
			return cb_RF_SetInventorySessionTarget_I;
		}

		/// <summary>
		/// Resolves the managed peer from the borrowed handle, then calls the virtual method so
		/// that overrides are honoured.
		/// </summary>
		static int n_RF_SetInventorySessionTarget_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetInventorySessionTarget (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetInventorySessionTarget", "(I)I", "GetRF_SetInventorySessionTarget_IHandler")]
		public override unsafe int RF_SetInventorySessionTarget (int p0)
		{
			if (id_RF_SetInventorySessionTarget_I == IntPtr.Zero)
				id_RF_SetInventorySessionTarget_I = JNIEnv.GetMethodID (class_ref, "RF_SetInventorySessionTarget", "(I)I");
			// There is one argument, so there is one stack slot.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetInventorySessionTarget_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetInventorySessionTarget", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Caches the RF-mode callback delegate, which uses the same `(I)I` shape as the other
		/// single-`int` setters.
		/// </summary>
		static Delegate GetRF_SetRFMode_IHandler ()
		{
			if (cb_RF_SetRFMode_I == null)
				cb_RF_SetRFMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRFMode_I);
			return cb_RF_SetRFMode_I;
		}

		/// <summary>
		/// Inbound path for `RF_SetRFMode`: the Java `int` is passed through as is.
		/// </summary>
		static int n_RF_SetRFMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetRFMode (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetRFMode", "(I)I", "GetRF_SetRFMode_IHandler")]
		public override unsafe int RF_SetRFMode (int p0)
		{
			if (id_RF_SetRFMode_I == IntPtr.Zero)
				id_RF_SetRFMode_I = JNIEnv.GetMethodID (class_ref, "RF_SetRFMode", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetRFMode_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRFMode", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the radio power-state callback, created once and then reused.
		/// </summary>
		static Delegate GetRF_SetRadioPowerState_IHandler ()
		{
			if (cb_RF_SetRadioPowerState_I == null)
				cb_RF_SetRadioPowerState_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRadioPowerState_I);
			return cb_RF_SetRadioPowerState_I;
		}

		/// <summary>
		/// Maps `native__this` to the `Reader` peer without taking ownership, then dispatches
		/// virtually.
		/// </summary>
		static int n_RF_SetRadioPowerState_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetRadioPowerState (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetRadioPowerState", "(I)I", "GetRF_SetRadioPowerState_IHandler")]
		public override unsafe int RF_SetRadioPowerState (int p0)
		{
			if (id_RF_SetRadioPowerState_I == IntPtr.Zero)
				id_RF_SetRadioPowerState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRadioPowerState", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetRadioPowerState_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRadioPowerState", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the region callback, cached in `cb_RF_SetRegion_I`.
		/// </summary>
		static Delegate GetRF_SetRegion_IHandler ()
		{
			if (cb_RF_SetRegion_I == null)
				cb_RF_SetRegion_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRegion_I);
			return cb_RF_SetRegion_I;
		}

		/// <summary>
		/// Passes the Java region value straight through. No range check is done here, so
		/// validation is left to whichever override runs.
		/// </summary>
		static int n_RF_SetRegion_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetRegion (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetRegion", "(I)I", "GetRF_SetRegion_IHandler")]
		public override unsafe int RF_SetRegion (int p0)
		{
			if (id_RF_SetRegion_I == IntPtr.Zero)
				id_RF_SetRegion_I = JNIEnv.GetMethodID (class_ref, "RF_SetRegion", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetRegion_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRegion", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the RSSI-tracking callback, created only once.
		/// </summary>
		static Delegate GetRF_SetRssiTrackingState_IHandler ()
		{
			if (cb_RF_SetRssiTrackingState_I == null)
				cb_RF_SetRssiTrackingState_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetRssiTrackingState_I);
			return cb_RF_SetRssiTrackingState_I;
		}

		/// <summary>
		/// Forwards the single `int` state argument to the virtual method.
		/// </summary>
		static int n_RF_SetRssiTrackingState_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetRssiTrackingState (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetRssiTrackingState", "(I)I", "GetRF_SetRssiTrackingState_IHandler")]
		public override unsafe int RF_SetRssiTrackingState (int p0)
		{
			if (id_RF_SetRssiTrackingState_I == IntPtr.Zero)
				id_RF_SetRssiTrackingState_I = JNIEnv.GetMethodID (class_ref, "RF_SetRssiTrackingState", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetRssiTrackingState_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetRssiTrackingState", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// The parameter is an object, so the delegate type takes a third `IntPtr`, which is the
		/// JNI handle of the `SelectionCriterias` argument rather than a value.
		/// </summary>
		static Delegate GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler ()
		{
			if (cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ == null)
				cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_);
			return cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
		}

		static int n_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike `__this`, the argument is kept nullable and has no `!`. It is forwarded
			// without a null check, so overrides must handle a null criteria object.
			global::Cydevik.Sled.SelectionCriterias? p0 = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.SelectionCriterias> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.RF_SetSelection (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// In the JNI signature, object parameters are written as `L` plus the slash-separated Java
		/// class name plus `;`. Renaming or moving the Java class would require this string to
		/// change.
		/// </summary>
		[Register ("RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I", "GetRF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_Handler")]
		public override unsafe int RF_SetSelection (global::Cydevik.Sled.SelectionCriterias? p0)
		{
			if (id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ == IntPtr.Zero)
				id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_ = JNIEnv.GetMethodID (class_ref, "RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I");
			JValue* __args = stackalloc JValue [1];
			// The `JValue` is built from the wrapper object, so no new local reference is created
			// here and no `finally` cleanup is needed, unlike in the string-taking methods.
			__args [0] = new JValue (p0);
			// The result is stored in `__ret` and returned. This behaves the same as returning
			// directly from each branch.
			int __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod (Handle, id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_, __args);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSelection", "(Lco/kr/cydevik/sled/SelectionCriterias;)I"), __args);
			return __ret;
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the selection-flag callback, cached after first use.
		/// </summary>
		static Delegate GetRF_SetSelectionFlag_IHandler ()
		{
			if (cb_RF_SetSelectionFlag_I == null)
				cb_RF_SetSelectionFlag_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetSelectionFlag_I);
			return cb_RF_SetSelectionFlag_I;
		}

		/// <summary>
		/// Forwards the Java flag value to the virtual `RF_SetSelectionFlag`.
		/// </summary>
		static int n_RF_SetSelectionFlag_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetSelectionFlag (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetSelectionFlag", "(I)I", "GetRF_SetSelectionFlag_IHandler")]
		public override unsafe int RF_SetSelectionFlag (int p0)
		{
			if (id_RF_SetSelectionFlag_I == IntPtr.Zero)
				id_RF_SetSelectionFlag_I = JNIEnv.GetMethodID (class_ref, "RF_SetSelectionFlag", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetSelectionFlag_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSelectionFlag", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the session callback, built once and stored in `cb_RF_SetSession_I`.
		/// </summary>
		static Delegate GetRF_SetSession_IHandler ()
		{
			if (cb_RF_SetSession_I == null)
				cb_RF_SetSession_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetSession_I);
			return cb_RF_SetSession_I;
		}

		/// <summary>
		/// Inbound `RF_SetSession` path: the peer is looked up, then the override is called.
		/// </summary>
		static int n_RF_SetSession_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetSession (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetSession", "(I)I", "GetRF_SetSession_IHandler")]
		public override unsafe int RF_SetSession (int p0)
		{
			if (id_RF_SetSession_I == IntPtr.Zero)
				id_RF_SetSession_I = JNIEnv.GetMethodID (class_ref, "RF_SetSession", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetSession_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSession", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Three `int` parameters widen the delegate to `Func&lt;IntPtr, IntPtr, int, int, int,
		/// int&gt;`, matching `(III)I`.
		/// </summary>
		static Delegate GetRF_SetSingulationControl_IIIHandler ()
		{
			if (cb_RF_SetSingulationControl_III == null)
				cb_RF_SetSingulationControl_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, int>) n_RF_SetSingulationControl_III);
			return cb_RF_SetSingulationControl_III;
		}

		/// <summary>
		/// Passes `p0`, `p1` and `p2` in the order Java supplied them.
		/// </summary>
		static int n_RF_SetSingulationControl_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetSingulationControl (p0, p1, p2);
		}
#pragma warning restore 0169

		[Register ("RF_SetSingulationControl", "(III)I", "GetRF_SetSingulationControl_IIIHandler")]
		public override unsafe int RF_SetSingulationControl (int p0, int p1, int p2)
		{
			if (id_RF_SetSingulationControl_III == IntPtr.Zero)
				id_RF_SetSingulationControl_III = JNIEnv.GetMethodID (class_ref, "RF_SetSingulationControl", "(III)I");
			// There is one slot per parameter. For example, `RF_SetSingulationControl(4, 0, 15)`
			// fills the slots as [4, 0, 15]. All three are `int`, so swapping two would still
			// match the signature and would silently change which value Java receives.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetSingulationControl_III, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetSingulationControl", "(III)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the toggle callback, cached in `cb_RF_SetToggle_I`.
		/// </summary>
		static Delegate GetRF_SetToggle_IHandler ()
		{
			if (cb_RF_SetToggle_I == null)
				cb_RF_SetToggle_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_RF_SetToggle_I);
			return cb_RF_SetToggle_I;
		}

		/// <summary>
		/// Forwards the Java `int` to the virtual `RF_SetToggle`.
		/// </summary>
		static int n_RF_SetToggle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_SetToggle (p0);
		}
#pragma warning restore 0169

		[Register ("RF_SetToggle", "(I)I", "GetRF_SetToggle_IHandler")]
		public override unsafe int RF_SetToggle (int p0)
		{
			if (id_RF_SetToggle_I == IntPtr.Zero)
				id_RF_SetToggle_I = JNIEnv.GetMethodID (class_ref, "RF_SetToggle", "(I)I");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_SetToggle_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_SetToggle", "(I)I"), __args);
		}
#pragma warning disable 0169
		/// <summary>
		/// There are no parameters, so the delegate is just the environment pointer and `this`,
		/// returning `int`.
		/// </summary>
		static Delegate GetRF_StopInventoryHandler ()
		{
			if (cb_RF_StopInventory == null)
				cb_RF_StopInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_RF_StopInventory);
			return cb_RF_StopInventory;
		}

		/// <summary>
		/// Inbound stop call: it resolves the peer and invokes the possibly overridden method.
		/// </summary>
		static int n_RF_StopInventory (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.RF_StopInventory ();
		}
#pragma warning restore 0169

		[Register ("RF_StopInventory", "()I", "GetRF_StopInventoryHandler")]
		public override unsafe int RF_StopInventory ()
		{
			// With no arguments there is no `JValue` array, and the call overloads without an
			// argument pointer are used.
			if (id_RF_StopInventory == IntPtr.Zero)
				id_RF_StopInventory = JNIEnv.GetMethodID (class_ref, "RF_StopInventory", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_RF_StopInventory);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_StopInventory", "()I"));
		}
#pragma warning disable 0169
		/// <summary>
		/// Connector for the firmware-update callback, whose single parameter arrives as a string
		/// handle.
		/// </summary>
		static Delegate GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler ()
		{
			if (cb_RF_UpdateRFIDFirmware_Ljava_lang_String_ == null)
				cb_RF_UpdateRFIDFirmware_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_RF_UpdateRFIDFirmware_Ljava_lang_String_);
			return cb_RF_UpdateRFIDFirmware_Ljava_lang_String_;
		}

		static int n_RF_UpdateRFIDFirmware_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string's characters into a managed `string`. `DoNotTransfer` leaves
			// `native_p0` owned by the calling JNI frame.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.RF_UpdateRFIDFirmware (p0);
		}
#pragma warning restore 0169

		[Register ("RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I", "GetRF_UpdateRFIDFirmware_Ljava_lang_String_Handler")]
		public override unsafe int RF_UpdateRFIDFirmware (string? p0)
		{
			if (id_RF_UpdateRFIDFirmware_Ljava_lang_String_ == IntPtr.Zero)
				id_RF_UpdateRFIDFirmware_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I");
			// `NewString` creates a Java copy of `p0` held by a new local reference, and this
			// method must release that reference itself.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The `try`/`finally` frees the local reference even if the JNI call throws, so
			// repeated calls do not exhaust the JNI local-reference table.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_RF_UpdateRFIDFirmware_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_UpdateRFIDFirmware", "(Ljava/lang/String;)I"), __args);
				return __ret;
			} finally {
				// Releases the Java string created above. After this call the handle must not be
				// used.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
#pragma warning disable 0169
		/// <summary>
		/// The delegate's type arguments are the environment, `this`, two `int` handles-free
		/// values, two string handles, a `bool` and the `int` result, in the order of
		/// `(IILjava/lang/String;Ljava/lang/String;Z)I`.
		/// </summary>
		static Delegate GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler ()
		{
			if (cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr, IntPtr, bool, int>) n_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z);
			return cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Both string handles are copied into managed strings before the call, and the `bool`
		/// arrives already marshaled from the JNI boolean.
		/// </summary>
		static int n_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2, IntPtr native_p3, bool p4)
		{
			global::Cydevik.Sled.Reader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string? p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			return __this.RF_WRITE (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		[Register ("RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I", "GetRF_WRITE_IILjava_lang_String_Ljava_lang_String_ZHandler")]
		public override unsafe int RF_WRITE (int p0, int p1, string? p2, string? p3, bool p4)
		{
			if (id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I");
			// Each string gets its own local reference, and both are released in the `finally`
			// below.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Five slots follow the signature order. For example, `RF_WRITE(1, 2, "A", "B",
				// true)` yields [1, 2, handle of "A", handle of "B", true].
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle,  ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "RF_WRITE", "(IILjava/lang/String;Ljava/lang/String;Z)I"), __args);
				return __ret;
			} finally {
				// Both local references are deleted whichever dispatch branch ran and whether or
				// not it threw.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the connector delegate for the access-password callback, whose
		/// shape is two string handles and a `bool`, returning `int`.
		/// </summary>
		static Delegate GetRF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			if (cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, int>) n_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
		}
#pragma warning restore 0169
	}
}
