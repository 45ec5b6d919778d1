/*
 * Exposes the Java reader's configuration and status calls to managed code through JNI, and lets
 * Java call back into managed overrides of them. Each outgoing wrapper looks up a Java method ID
 * and caches it, then makes either a normal virtual call or, for a managed subclass, a nonvirtual
 * call into the Java class held in ThresholdClass. Each incoming path pairs a static handler
 * getter with an n_ callback. The getter builds a delegate once and caches it, and the callback
 * recovers the managed BTReader from its Java handle and runs the managed method. Values cross the
 * boundary as JNI ints, booleans or Java string references, converted with JNIEnv.GetString and
 * JNIEnv.NewString.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled {

	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetBTVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetBTVersion", "()Ljava/lang/String;", "GetSD_GetBTVersionHandler")]
		public override unsafe string SD_GetBTVersion ()
		{
			// The method ID is looked up on class_ref by name and JNI signature on first use and
			// kept in id_SD_GetBTVersion, so later calls skip the lookup. A zero value means not
			// yet looked up. "()Ljava/lang/String;" means no arguments and a java.lang.String
			// result.
			if (id_SD_GetBTVersion == IntPtr.Zero)
				id_SD_GetBTVersion = JNIEnv.GetMethodID (class_ref, "SD_GetBTVersion", "()Ljava/lang/String;");
			// When the runtime type is exactly the bound type, a virtual call lets Java dispatch
			// normally. A managed subclass takes the else branch instead: a nonvirtual call runs
			// the ThresholdClass implementation directly, so a subclass override that calls base
			// does not bounce back through Java into itself. That branch looks up its method ID
			// again on every call. GetString with TransferLocalRef takes over the local reference
			// Java returns.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SD_GetBTVersion), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBTVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}


		/// <summary>
		/// Runs when Java invokes SD_GetBTVersion on an object that has a managed peer. The managed
		/// string result is turned into a new Java string reference, which becomes the JNI return
		/// value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static IntPtr n_SD_GetBTVersion (IntPtr jnienv, IntPtr native__this)
		{
			// GetObject maps the JNI handle to its managed BTReader, so the virtual call below
			// reaches any managed override. DoNotTransfer leaves ownership of native__this with
			// the Java caller.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a local reference holding the managed text, and Java receives it
			// as the method result.
			return JNIEnv.NewString (__this.SD_GetBTVersion ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetBatteryStatus' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetBatteryStatus", "()I", "GetSD_GetBatteryStatusHandler")]
		public override unsafe int SD_GetBatteryStatus ()
		{
			// Same lazy caching as the string getters: the ID is fetched once into
			// id_SD_GetBatteryStatus. "()I" is a call with no arguments returning a Java int,
			// which maps straight to the C# int with no conversion.
			if (id_SD_GetBatteryStatus == IntPtr.Zero)
				id_SD_GetBatteryStatus = JNIEnv.GetMethodID (class_ref, "SD_GetBatteryStatus", "()I");
			// An exact type match calls through the cached ID. A subclass calls the ThresholdClass
			// implementation nonvirtually, so it does not re-enter its own override.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetBatteryStatus);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBatteryStatus", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Returns the delegate Java uses to reach n_SD_GetBatteryStatus. The Register attribute on
		/// the wrapper names this getter as the connector for the "()I" method.
		/// </summary>
		static Delegate GetSD_GetBatteryStatusHandler ()
		{
			// The delegate is created on first request and kept in cb_SD_GetBatteryStatus, so
			// later requests reuse the same instance. Its Func shape (JNIEnv pointer, this handle,
			// int result) has to match the callback's parameters and the Java signature.
			if (cb_SD_GetBatteryStatus == null)
				cb_SD_GetBatteryStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetBatteryStatus);
			return cb_SD_GetBatteryStatus;
		}

		/// <summary>
		/// Entry point from Java. It resolves the managed peer and returns that peer's
		/// SD_GetBatteryStatus result as the JNI int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetBatteryStatus (IntPtr jnienv, IntPtr native__this)
		{
			// The incoming handle is only borrowed for this call, hence DoNotTransfer.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetBatteryStatus ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetBootLoaderVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetBootLoaderVersion", "()Ljava/lang/String;", "GetSD_GetBootLoaderVersionHandler")]
		public override unsafe string SD_GetBootLoaderVersion ()
		{
			// The first call fills id_SD_GetBootLoaderVersion from class_ref. The name and
			// signature strings must match the Java declaration exactly, or the lookup finds no
			// method.
			if (id_SD_GetBootLoaderVersion == IntPtr.Zero)
				id_SD_GetBootLoaderVersion = JNIEnv.GetMethodID (class_ref, "SD_GetBootLoaderVersion", "()Ljava/lang/String;");
			// On both branches the returned Java string is copied into a managed string, and
			// TransferLocalRef lets GetString release the local reference it came in.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SD_GetBootLoaderVersion), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBootLoaderVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Connector for SD_GetBootLoaderVersion. The delegate's last type argument is IntPtr
		/// because a Java string result travels as a JNI reference, not as a managed string.
		/// </summary>
		static Delegate GetSD_GetBootLoaderVersionHandler ()
		{
			// Built lazily, so no delegate exists until Java first binds this native method.
			if (cb_SD_GetBootLoaderVersion == null)
				cb_SD_GetBootLoaderVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SD_GetBootLoaderVersion);
			return cb_SD_GetBootLoaderVersion;
		}

		/// <summary>
		/// Bridges a Java call into the managed SD_GetBootLoaderVersion and converts the managed
		/// string back into a Java reference with NewString.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static IntPtr n_SD_GetBootLoaderVersion (IntPtr jnienv, IntPtr native__this)
		{
			// The peer lookup makes sure a managed subclass's override, if any, is the code that
			// runs.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SD_GetBootLoaderVersion ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetBuzzerLevel' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetBuzzerLevel", "()I", "GetSD_GetBuzzerLevelHandler")]
		public override unsafe int SD_GetBuzzerLevel ()
		{
			// The ID is cached in id_SD_GetBuzzerLevel on first use. "()I" gives a no-argument
			// call with an int result.
			if (id_SD_GetBuzzerLevel == IntPtr.Zero)
				id_SD_GetBuzzerLevel = JNIEnv.GetMethodID (class_ref, "SD_GetBuzzerLevel", "()I");
			// The subclass path skips the cached ID and resolves the method on ThresholdClass at
			// each call.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetBuzzerLevel);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBuzzerLevel", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Creates the buzzer-level callback delegate on demand and reuses it after that.
		/// </summary>
		static Delegate GetSD_GetBuzzerLevelHandler ()
		{
			if (cb_SD_GetBuzzerLevel == null)
				cb_SD_GetBuzzerLevel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetBuzzerLevel);
			return cb_SD_GetBuzzerLevel;
		}

		/// <summary>
		/// Resolves the managed peer and forwards to its SD_GetBuzzerLevel, returning the int
		/// unchanged to Java.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetBuzzerLevel (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetBuzzerLevel ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetBuzzerState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetBuzzerState", "()I", "GetSD_GetBuzzerStateHandler")]
		public override unsafe int SD_GetBuzzerState ()
		{
			// Lazily caches the "()I" method ID for SD_GetBuzzerState. Until the first call, the
			// field stays IntPtr.Zero.
			if (id_SD_GetBuzzerState == IntPtr.Zero)
				id_SD_GetBuzzerState = JNIEnv.GetMethodID (class_ref, "SD_GetBuzzerState", "()I");
			// Choosing virtual or nonvirtual dispatch by exact runtime type keeps a managed
			// override from calling itself through Java.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetBuzzerState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetBuzzerState", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// The delegate shape Func&lt;IntPtr, IntPtr, int&gt; mirrors n_SD_GetBuzzerState:
		/// environment pointer, object handle, int result.
		/// </summary>
		static Delegate GetSD_GetBuzzerStateHandler ()
		{
			if (cb_SD_GetBuzzerState == null)
				cb_SD_GetBuzzerState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetBuzzerState);
			return cb_SD_GetBuzzerState;
		}

		/// <summary>
		/// Callback for the buzzer state. It finds the managed object for the handle and returns
		/// its answer.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetBuzzerState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetBuzzerState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetChargeState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetChargeState", "()I", "GetSD_GetChargeStateHandler")]
		public override unsafe int SD_GetChargeState ()
		{
			// SD_GetChargeState follows the same lookup-once rule. The ID field is shared by all
			// instances, since the Java method is the same for each.
			if (id_SD_GetChargeState == IntPtr.Zero)
				id_SD_GetChargeState = JNIEnv.GetMethodID (class_ref, "SD_GetChargeState", "()I");
			// A plain BTReader uses the cached ID. Any subclass goes through ThresholdClass
			// without virtual dispatch.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetChargeState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetChargeState", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Hands Java a single cached delegate for the charge-state callback.
		/// </summary>
		static Delegate GetSD_GetChargeStateHandler ()
		{
			if (cb_SD_GetChargeState == null)
				cb_SD_GetChargeState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetChargeState);
			return cb_SD_GetChargeState;
		}

		/// <summary>
		/// Turns a Java call on a managed peer into a call of its SD_GetChargeState.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetChargeState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetChargeState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetModeKeyEnableState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetModeKeyEnableState", "()I", "GetSD_GetModeKeyEnableStateHandler")]
		public override unsafe int SD_GetModeKeyEnableState ()
		{
			// Looks up SD_GetModeKeyEnableState once and reuses the ID on later calls.
			if (id_SD_GetModeKeyEnableState == IntPtr.Zero)
				id_SD_GetModeKeyEnableState = JNIEnv.GetMethodID (class_ref, "SD_GetModeKeyEnableState", "()I");
			// Nonvirtual dispatch here means a subclass calling base gets the Java behaviour
			// rather than its own override.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetModeKeyEnableState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetModeKeyEnableState", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Lazily creates the mode-key callback delegate. The int in the Func is the return value
		/// sent back to Java.
		/// </summary>
		static Delegate GetSD_GetModeKeyEnableStateHandler ()
		{
			if (cb_SD_GetModeKeyEnableState == null)
				cb_SD_GetModeKeyEnableState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetModeKeyEnableState);
			return cb_SD_GetModeKeyEnableState;
		}

		/// <summary>
		/// Recovers the peer and returns the managed mode-key state as a JNI int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetModeKeyEnableState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetModeKeyEnableState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetSerialNumber' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetSerialNumber", "()Ljava/lang/String;", "GetSD_GetSerialNumberHandler")]
		public override unsafe string SD_GetSerialNumber ()
		{
			// Caches the string-returning SD_GetSerialNumber method ID on first use.
			if (id_SD_GetSerialNumber == IntPtr.Zero)
				id_SD_GetSerialNumber = JNIEnv.GetMethodID (class_ref, "SD_GetSerialNumber", "()Ljava/lang/String;");
			// Each branch hands its returned local reference to GetString, which copies the text
			// and releases the reference.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SD_GetSerialNumber), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetSerialNumber", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// The delegate returns IntPtr because the serial number goes back to Java as a string
		/// reference.
		/// </summary>
		static Delegate GetSD_GetSerialNumberHandler ()
		{
			if (cb_SD_GetSerialNumber == null)
				cb_SD_GetSerialNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SD_GetSerialNumber);
			return cb_SD_GetSerialNumber;
		}

		/// <summary>
		/// Calls the managed SD_GetSerialNumber and wraps its result with NewString for Java.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static IntPtr n_SD_GetSerialNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SD_GetSerialNumber ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetTriggerKeyEnableState' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetTriggerKeyEnableState", "()I", "GetSD_GetTriggerKeyEnableStateHandler")]
		public override unsafe int SD_GetTriggerKeyEnableState ()
		{
			// Fetches and caches the ID for SD_GetTriggerKeyEnableState, a no-argument int call.
			if (id_SD_GetTriggerKeyEnableState == IntPtr.Zero)
				id_SD_GetTriggerKeyEnableState = JNIEnv.GetMethodID (class_ref, "SD_GetTriggerKeyEnableState", "()I");
			// The exact type check picks virtual dispatch for BTReader itself and nonvirtual
			// dispatch for subclasses.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetTriggerKeyEnableState);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetTriggerKeyEnableState", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Builds the trigger-key-state delegate once and returns that same delegate on each later
		/// request.
		/// </summary>
		static Delegate GetSD_GetTriggerKeyEnableStateHandler ()
		{
			if (cb_SD_GetTriggerKeyEnableState == null)
				cb_SD_GetTriggerKeyEnableState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetTriggerKeyEnableState);
			return cb_SD_GetTriggerKeyEnableState;
		}

		/// <summary>
		/// Forwards the Java call to the managed peer's SD_GetTriggerKeyEnableState.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetTriggerKeyEnableState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetTriggerKeyEnableState ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetTriggerMode' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetTriggerMode", "()I", "GetSD_GetTriggerModeHandler")]
		public override unsafe int SD_GetTriggerMode ()
		{
			// SD_GetTriggerMode gets its ID from class_ref once and keeps it in
			// id_SD_GetTriggerMode.
			if (id_SD_GetTriggerMode == IntPtr.Zero)
				id_SD_GetTriggerMode = JNIEnv.GetMethodID (class_ref, "SD_GetTriggerMode", "()I");
			// The subclass branch resolves the ID on ThresholdClass rather than reusing the cached
			// one, since the dispatch target differs.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_GetTriggerMode);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetTriggerMode", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Connector for the trigger-mode callback. It is cached in cb_SD_GetTriggerMode after the
		/// first call.
		/// </summary>
		static Delegate GetSD_GetTriggerModeHandler ()
		{
			if (cb_SD_GetTriggerMode == null)
				cb_SD_GetTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_GetTriggerMode);
			return cb_SD_GetTriggerMode;
		}

		/// <summary>
		/// Maps the handle to its managed BTReader and returns its trigger mode.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_GetTriggerMode (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_GetTriggerMode ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_GetVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_GetVersion", "()Ljava/lang/String;", "GetSD_GetVersionHandler")]
		public override unsafe string SD_GetVersion ()
		{
			// Caches the ID for SD_GetVersion, which returns a Java string.
			if (id_SD_GetVersion == IntPtr.Zero)
				id_SD_GetVersion = JNIEnv.GetMethodID (class_ref, "SD_GetVersion", "()Ljava/lang/String;");
			// Local references from either branch are released inside GetString through
			// TransferLocalRef, so none build up across repeated calls.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_SD_GetVersion), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_GetVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Delegate for SD_GetVersion. Its IntPtr result carries the new Java string.
		/// </summary>
		static Delegate GetSD_GetVersionHandler ()
		{
			if (cb_SD_GetVersion == null)
				cb_SD_GetVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SD_GetVersion);
			return cb_SD_GetVersion;
		}

		/// <summary>
		/// Converts the managed version text into a Java string reference for the caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static IntPtr n_SD_GetVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SD_GetVersion ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_Open' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_Open", "()Z", "GetSD_OpenHandler")]
		public override unsafe bool SD_Open ()
		{
			// "()Z" marks a no-argument call returning a Java boolean, which CallBooleanMethod
			// gives back as a C# bool.
			if (id_SD_Open == IntPtr.Zero)
				id_SD_Open = JNIEnv.GetMethodID (class_ref, "SD_Open", "()Z");
			// Exact type match uses the cached ID. Subclasses call ThresholdClass nonvirtually.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_SD_Open);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_Open", "()Z"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// The Func ends in bool to match the boolean JNI return of SD_Open.
		/// </summary>
		static Delegate GetSD_OpenHandler ()
		{
			if (cb_SD_Open == null)
				cb_SD_Open = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SD_Open);
			return cb_SD_Open;
		}

		/// <summary>
		/// Callback for the parameterless SD_Open. It runs the managed override and returns its
		/// bool to Java.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static bool n_SD_Open (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_Open ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_Open' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SD_Open", "(Ljava/lang/String;)Z", "GetSD_Open_Ljava_lang_String_Handler")]
		public override unsafe bool SD_Open (string p0)
		{
			// This overload keeps its own ID field because Java tells overloads apart by
			// signature. "(Ljava/lang/String;)Z" takes one string and returns a boolean.
			if (id_SD_Open_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_Open_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_Open", "(Ljava/lang/String;)Z");
			// The managed string is copied into a new Java string, and the local reference it
			// produces must be freed by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The try ensures the local reference is deleted whether the call returns or throws.
			try {
				// One JValue slot for one parameter, allocated on the stack and gone when the
				// method returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_SD_Open_Ljava_lang_String_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_Open", "(Ljava/lang/String;)Z"), __args);
			} finally {
				// Without this delete, every call would leave a string reference alive until the
				// surrounding JNI frame ends.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// The delegate has an extra IntPtr argument, the incoming Java string reference for p0.
		/// </summary>
		static Delegate GetSD_Open_Ljava_lang_String_Handler ()
		{
			if (cb_SD_Open_Ljava_lang_String_ == null)
				cb_SD_Open_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SD_Open_Ljava_lang_String_);
			return cb_SD_Open_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry from Java for SD_Open(String). It unwraps both the object handle and the string
		/// argument before calling the managed overload.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static bool n_SD_Open_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the text but leaves the caller's reference for
			// Java to release.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_Open (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_ResetConfiguration' and count(parameter)=0]"
		[global::Android.Runtime.Register ("SD_ResetConfiguration", "()I", "GetSD_ResetConfigurationHandler")]
		public override unsafe int SD_ResetConfiguration ()
		{
			// Caches the "()I" ID for SD_ResetConfiguration on first use.
			if (id_SD_ResetConfiguration == IntPtr.Zero)
				id_SD_ResetConfiguration = JNIEnv.GetMethodID (class_ref, "SD_ResetConfiguration", "()I");
			// Virtual or nonvirtual dispatch is chosen the same way as for the getters.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_ResetConfiguration);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_ResetConfiguration", "()I"));
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Creates the reset-configuration delegate once and reuses it.
		/// </summary>
		static Delegate GetSD_ResetConfigurationHandler ()
		{
			if (cb_SD_ResetConfiguration == null)
				cb_SD_ResetConfiguration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_SD_ResetConfiguration);
			return cb_SD_ResetConfiguration;
		}

		/// <summary>
		/// Runs the managed SD_ResetConfiguration for a Java caller and returns its int.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_ResetConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_ResetConfiguration ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetAutoSleepTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetAutoSleepTimeout", "(I)I", "GetSD_SetAutoSleepTimeout_IHandler")]
		public override unsafe int SD_SetAutoSleepTimeout (int p0)
		{
			// "(I)I" is one int argument and an int result. The ID is cached in
			// id_SD_SetAutoSleepTimeout_I.
			if (id_SD_SetAutoSleepTimeout_I == IntPtr.Zero)
				id_SD_SetAutoSleepTimeout_I = JNIEnv.GetMethodID (class_ref, "SD_SetAutoSleepTimeout", "(I)I");
			// The int needs no conversion: a call with 30 simply stores 30 in the single JValue
			// slot, and no reference needs cleanup afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Both branches pass the same argument block, and only the dispatch differs.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_SetAutoSleepTimeout_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetAutoSleepTimeout", "(I)I"), __args);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// The Func has three ints' worth of shape: environment, handle, the int argument, then the
		/// int result.
		/// </summary>
		static Delegate GetSD_SetAutoSleepTimeout_IHandler ()
		{
			if (cb_SD_SetAutoSleepTimeout_I == null)
				cb_SD_SetAutoSleepTimeout_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetAutoSleepTimeout_I);
			return cb_SD_SetAutoSleepTimeout_I;
		}

		/// <summary>
		/// Passes the int from Java straight through to the managed SD_SetAutoSleepTimeout.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetAutoSleepTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetAutoSleepTimeout (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetBTName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SD_SetBTName", "(Ljava/lang/String;)I", "GetSD_SetBTName_Ljava_lang_String_Handler")]
		public override unsafe int SD_SetBTName (string p0)
		{
			// Caches the ID for SD_SetBTName, "(Ljava/lang/String;)I": one string in, one int out.
			if (id_SD_SetBTName_Ljava_lang_String_ == IntPtr.Zero)
				id_SD_SetBTName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "SD_SetBTName", "(Ljava/lang/String;)I");
			// Creates the Java string for the name. The finally below deletes it after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single argument slot holds the string reference.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_SD_SetBTName_Ljava_lang_String_, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBTName", "(Ljava/lang/String;)I"), __args);
			} finally {
				// The reference is freed on every exit path, including when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Connector for SD_SetBTName. The middle IntPtr carries the name as a Java string
		/// reference.
		/// </summary>
		static Delegate GetSD_SetBTName_Ljava_lang_String_Handler ()
		{
			if (cb_SD_SetBTName_Ljava_lang_String_ == null)
				cb_SD_SetBTName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SD_SetBTName_Ljava_lang_String_);
			return cb_SD_SetBTName_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java name into a managed string and calls the managed SD_SetBTName.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetBTName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the argument reference owned by the Java caller.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBTName (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetBuzzerEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetBuzzerEnable", "(I)I", "GetSD_SetBuzzerEnable_IHandler")]
		public override unsafe int SD_SetBuzzerEnable (int p0)
		{
			// SD_SetBuzzerEnable is an "(I)I" call. Its ID is looked up once.
			if (id_SD_SetBuzzerEnable_I == IntPtr.Zero)
				id_SD_SetBuzzerEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerEnable", "(I)I");
			// Packs the single int argument, for example 1 becomes __args[0] holding 1.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The exact type check chooses between the cached virtual call and a nonvirtual call
			// through ThresholdClass.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_SetBuzzerEnable_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBuzzerEnable", "(I)I"), __args);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Caches the buzzer-enable delegate so Java binds one instance.
		/// </summary>
		static Delegate GetSD_SetBuzzerEnable_IHandler ()
		{
			if (cb_SD_SetBuzzerEnable_I == null)
				cb_SD_SetBuzzerEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetBuzzerEnable_I);
			return cb_SD_SetBuzzerEnable_I;
		}

		/// <summary>
		/// Forwards Java's int argument to the managed SD_SetBuzzerEnable and returns its result.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetBuzzerEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBuzzerEnable (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetBuzzerLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetBuzzerLevel", "(I)I", "GetSD_SetBuzzerLevel_IHandler")]
		public override unsafe int SD_SetBuzzerLevel (int p0)
		{
			// Lazily caches the ID for SD_SetBuzzerLevel, which takes and returns an int.
			if (id_SD_SetBuzzerLevel_I == IntPtr.Zero)
				id_SD_SetBuzzerLevel_I = JNIEnv.GetMethodID (class_ref, "SD_SetBuzzerLevel", "(I)I");
			// For a call SD_SetBuzzerLevel(3), the value 3 is stored in __args[0] and passed as
			// the only argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_SetBuzzerLevel_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetBuzzerLevel", "(I)I"), __args);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Builds the buzzer-level setter delegate on first request.
		/// </summary>
		static Delegate GetSD_SetBuzzerLevel_IHandler ()
		{
			if (cb_SD_SetBuzzerLevel_I == null)
				cb_SD_SetBuzzerLevel_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetBuzzerLevel_I);
			return cb_SD_SetBuzzerLevel_I;
		}

		/// <summary>
		/// Runs the managed SD_SetBuzzerLevel with the int Java passed in.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetBuzzerLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetBuzzerLevel (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='SD_SetModeKeyEnable' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("SD_SetModeKeyEnable", "(I)I", "GetSD_SetModeKeyEnable_IHandler")]
		public override unsafe int SD_SetModeKeyEnable (int p0)
		{
			// Looks up SD_SetModeKeyEnable with signature "(I)I" once and keeps the ID.
			if (id_SD_SetModeKeyEnable_I == IntPtr.Zero)
				id_SD_SetModeKeyEnable_I = JNIEnv.GetMethodID (class_ref, "SD_SetModeKeyEnable", "(I)I");
			// The one int argument goes into a stack-allocated JValue, and there is no reference
			// to free.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Subclasses reach the Java implementation nonvirtually, so their overrides are not
			// re-entered.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_SD_SetModeKeyEnable_I, __args);
			else
				return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "SD_SetModeKeyEnable", "(I)I"), __args);
		}

		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Caches the mode-key setter delegate after building it the first time.
		/// </summary>
		static Delegate GetSD_SetModeKeyEnable_IHandler ()
		{
			if (cb_SD_SetModeKeyEnable_I == null)
				cb_SD_SetModeKeyEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetModeKeyEnable_I);
			return cb_SD_SetModeKeyEnable_I;
		}

		/// <summary>
		/// Passes the int from Java to the managed SD_SetModeKeyEnable.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetModeKeyEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetModeKeyEnable (p0);
		}


		#pragma warning disable 1591

		#pragma warning restore 1591

		/// <summary>
		/// Connector for SD_SetTriggerKeyEnable, whose callback takes one int argument and returns
		/// an int. It is built once and cached in cb_SD_SetTriggerKeyEnable_I.
		/// </summary>
		static Delegate GetSD_SetTriggerKeyEnable_IHandler ()
		{
			if (cb_SD_SetTriggerKeyEnable_I == null)
				cb_SD_SetTriggerKeyEnable_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_SD_SetTriggerKeyEnable_I);
			return cb_SD_SetTriggerKeyEnable_I;
		}

		/// <summary>
		/// Entry from Java for the trigger-key setter. It resolves the managed peer and calls its
		/// SD_SetTriggerKeyEnable with the int argument.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HAA302:DEBUG: P/Invoke declaration not cached", Justification = "Dynamic callbacks are rare.")]
		static int n_SD_SetTriggerKeyEnable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// DoNotTransfer again means the handle stays owned by the Java side during the call.
			var __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SD_SetTriggerKeyEnable (p0);
		}

	}
}
