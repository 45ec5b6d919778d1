/*
 * Binds a Java reader object's sled and barcode-scanner methods to managed C# methods and marshals
 * calls in both directions. Each bound method has three parts: a static handler getter, an n_
 * callback and the public method. The handler getter builds the callback delegate once and caches
 * it. The n_ callback runs when Java calls into managed code; it finds the managed Reader and
 * invokes the virtual method. The public method resolves and caches a JNI method ID, packs its
 * arguments, then calls the Java implementation, so the same caching and dispatch rules repeat for
 * every method.
 */
using Android;
using Android.Bluetooth;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.Runtime.CompilerServices;
namespace Cydevik.Sled
{
	public partial class Reader : AbstractReader, ISerialManager, IJavaObject, IDisposable
	{
		/// <summary>
		/// Register ties this override to the Java method SB_SetBarcodeTriggerMode with signature
		/// (I)I, meaning one int in and an int out, and names the static getter that supplies its
		/// Java-to-managed callback.
		/// </summary>
		[Register("SB_SetBarcodeTriggerMode", "(I)I", "GetSB_SetBarcodeTriggerMode_IHandler")]
		public unsafe override int SB_SetBarcodeTriggerMode(int p0)
		{
			// IntPtr.Zero means the method ID has not been resolved yet, so the JNI lookup runs
			// once and later calls reuse the cached ID in the static field.
			if (id_SB_SetBarcodeTriggerMode_I == IntPtr.Zero)
			{
				id_SB_SetBarcodeTriggerMode_I = JNIEnv.GetMethodID(class_ref, "SB_SetBarcodeTriggerMode", "(I)I");
			}
			// The argument buffer holds one JValue per Java parameter, in signature order. It
			// lives on the stack only for this call, which is why the method is unsafe.
			JValue* ptr = stackalloc JValue[1];
			ptr[0] = new JValue(p0);
			// If the runtime type is exactly the bound type, a normal virtual JNI call is made and
			// Java dispatches it. For a managed subclass the call goes nonvirtually to the
			// ThresholdClass implementation, so a subclass override that calls base does not come
			// back through Java into itself and recurse.
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SB_SetBarcodeTriggerMode_I, ptr);
			}
			// On this path the method ID is looked up against ThresholdClass on every call and is
			// not stored in the cached field, so each subclass call pays for one extra JNI lookup.
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SB_SetBarcodeTriggerMode", "(I)I"), ptr);
		}

		/// <summary>
		/// Supplies the callback that the Register attribute on SB_SetParamValue names. The
		/// delegate is created on the first request and kept in a static field, so every later
		/// request returns the same instance.
		/// </summary>
		private static Delegate GetSB_SetParamValue_IIHandler()
		{
			if (cb_SB_SetParamValue_II == null)
			{
				cb_SB_SetParamValue_II = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, int, int>(n_SB_SetParamValue_II));
			}
			return cb_SB_SetParamValue_II;
		}

		/// <summary>
		/// Java calls this when the bound Java method runs on an object with a managed peer.
		/// GetObject maps native__this to that Reader, and DoNotTransfer leaves the reference owned
		/// by the Java caller. The virtual call then reaches any managed override.
		/// </summary>
		private static int n_SB_SetParamValue_II(IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_SetParamValue(p0, p1);
		}

		/// <summary>
		/// Register binds this override to SB_SetParamValue with two int parameters and an int
		/// result. Both arguments and the result pass through without being checked or changed.
		/// </summary>
		[Register("SB_SetParamValue", "(II)I", "GetSB_SetParamValue_IIHandler")]
		public unsafe override int SB_SetParamValue(int p0, int p1)
		{
			if (id_SB_SetParamValue_II == IntPtr.Zero)
			{
				id_SB_SetParamValue_II = JNIEnv.GetMethodID(class_ref, "SB_SetParamValue", "(II)I");
			}
			// The two slots are filled in parameter order. Swapping them would hand p1 to the Java
			// method's first parameter.
			JValue* ptr = stackalloc JValue[2];
			ptr[0] = new JValue(p0);
			ptr[1] = new JValue(p1);
			// The same dispatch choice as the other bindings: a virtual call for the exact bound
			// type, and a nonvirtual call to ThresholdClass for subclasses.
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SB_SetParamValue_II, ptr);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SB_SetParamValue", "(II)I"), ptr);
		}

		private static Delegate GetSB_StartScan_ZHandler()
		{
			if (cb_SB_StartScan_Z == null)
			{
				cb_SB_StartScan_Z = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool, int>(n_SB_StartScan_Z));
			}
			return cb_SB_StartScan_Z;
		}

		/// <summary>
		/// The bool arrives already converted from the Java boolean and is handed unchanged to the
		/// virtual SB_StartScan.
		/// </summary>
		private static int n_SB_StartScan_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SB_StartScan(p0);
		}

		/// <summary>
		/// Register binds this method to SB_StartScan(Z)I. The int that Java returns is passed back
		/// as is and not interpreted here.
		/// </summary>
		[Register("SB_StartScan", "(Z)I", "GetSB_StartScan_ZHandler")]
		public unsafe override int SB_StartScan(bool p0)
		{
			if (id_SB_StartScan_Z == IntPtr.Zero)
			{
				id_SB_StartScan_Z = JNIEnv.GetMethodID(class_ref, "SB_StartScan", "(Z)I");
			}
			JValue* ptr = stackalloc JValue[1];
			// JValue's bool constructor fills the jboolean slot that the Z in the signature
			// expects.
			ptr[0] = new JValue(p0);
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SB_StartScan_Z, ptr);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SB_StartScan", "(Z)I"), ptr);
		}

		/// <summary>
		/// This handler is cached in its own static field, separate from every other method's.
		/// Sharing one field would return the wrong callback for a different signature.
		/// </summary>
		private static Delegate GetSD_CloseHandler()
		{
			if (cb_SD_Close == null)
			{
				cb_SD_Close = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_SD_Close));
			}
			return cb_SD_Close;
		}

		private static bool n_SD_Close(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_Close();
		}

		/// <summary>
		/// SD_Close takes no arguments, so no JValue buffer is built, and the argument-free
		/// CallBooleanMethod overloads are used. The Java boolean comes back as a C# bool.
		/// </summary>
		[Register("SD_Close", "()Z", "GetSD_CloseHandler")]
		public override bool SD_Close()
		{
			if (id_SD_Close == IntPtr.Zero)
			{
				id_SD_Close = JNIEnv.GetMethodID(class_ref, "SD_Close", "()Z");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallBooleanMethod(base.Handle, id_SD_Close);
			}
			return JNIEnv.CallNonvirtualBooleanMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_Close", "()Z"));
		}

		private static Delegate GetSD_ConnectHandler()
		{
			if (cb_SD_Connect == null)
			{
				cb_SD_Connect = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_Connect));
			}
			return cb_SD_Connect;
		}

		/// <summary>
		/// The int that the managed SD_Connect returns goes straight back to Java as the native
		/// method's result.
		/// </summary>
		private static int n_SD_Connect(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_Connect();
		}

		/// <summary>
		/// Declared virtual rather than override, so Reader introduces SD_Connect here and
		/// subclasses can override it; the registered callback then reaches that override.
		/// </summary>
		[Register("SD_Connect", "()I", "GetSD_ConnectHandler")]
		public virtual int SD_Connect()
		{
			if (id_SD_Connect == IntPtr.Zero)
			{
				id_SD_Connect = JNIEnv.GetMethodID(class_ref, "SD_Connect", "()I");
			}
			// Dispatch follows the same exact-type test. A subclass of Reader goes through the
			// nonvirtual path even if it does not override SD_Connect.
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_Connect);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_Connect", "()I"));
		}

		private static Delegate GetSD_DisconnectHandler()
		{
			if (cb_SD_Disconnect == null)
			{
				cb_SD_Disconnect = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_Disconnect));
			}
			return cb_SD_Disconnect;
		}

		private static int n_SD_Disconnect(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_Disconnect();
		}

		/// <summary>
		/// Like SD_Connect, SD_Disconnect is a new virtual method on Reader and not an override.
		/// Its int status comes from Java unchanged.
		/// </summary>
		[Register("SD_Disconnect", "()I", "GetSD_DisconnectHandler")]
		public virtual int SD_Disconnect()
		{
			if (id_SD_Disconnect == IntPtr.Zero)
			{
				id_SD_Disconnect = JNIEnv.GetMethodID(class_ref, "SD_Disconnect", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_Disconnect);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_Disconnect", "()I"));
		}

		private static Delegate GetSD_GetAutoSleepTimeoutHandler()
		{
			if (cb_SD_GetAutoSleepTimeout == null)
			{
				cb_SD_GetAutoSleepTimeout = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetAutoSleepTimeout));
			}
			return cb_SD_GetAutoSleepTimeout;
		}

		private static int n_SD_GetAutoSleepTimeout(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetAutoSleepTimeout();
		}

		/// <summary>
		/// Returns the int that Java produces for the auto-sleep timeout. No unit or range is
		/// applied on the managed side.
		/// </summary>
		[Register("SD_GetAutoSleepTimeout", "()I", "GetSD_GetAutoSleepTimeoutHandler")]
		public override int SD_GetAutoSleepTimeout()
		{
			if (id_SD_GetAutoSleepTimeout == IntPtr.Zero)
			{
				id_SD_GetAutoSleepTimeout = JNIEnv.GetMethodID(class_ref, "SD_GetAutoSleepTimeout", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetAutoSleepTimeout);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetAutoSleepTimeout", "()I"));
		}

		private static Delegate GetSD_GetBTNameHandler()
		{
			if (cb_SD_GetBTName == null)
			{
				cb_SD_GetBTName = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_SD_GetBTName));
			}
			return cb_SD_GetBTName;
		}

		/// <summary>
		/// NewString makes a new Java string from the managed result and returns it to Java as the
		/// native method's return value.
		/// </summary>
		private static IntPtr n_SD_GetBTName(IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString(Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBTName());
		}

		/// <summary>
		/// Register binds this method to a Java method that returns java.lang.String, so the
		/// managed result is converted from a Java string reference.
		/// </summary>
		[Register("SD_GetBTName", "()Ljava/lang/String;", "GetSD_GetBTNameHandler")]
		public override string SD_GetBTName()
		{
			if (id_SD_GetBTName == IntPtr.Zero)
			{
				id_SD_GetBTName = JNIEnv.GetMethodID(class_ref, "SD_GetBTName", "()Ljava/lang/String;");
			}
			if (GetType() == ThresholdType)
			{
				// TransferLocalRef hands the local reference from CallObjectMethod to GetString,
				// which converts the string and releases the reference, so none is left behind. A
				// Java null gives a null string.
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(base.Handle, id_SD_GetBTName), JniHandleOwnership.TransferLocalRef);
			}
			// The nonvirtual path converts the string the same way, so callers get the same string
			// whichever dispatch path runs.
			return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBTName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetSD_GetBTVersionHandler()
		{
			if (cb_SD_GetBTVersion == null)
			{
				cb_SD_GetBTVersion = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_SD_GetBTVersion));
			}
			return cb_SD_GetBTVersion;
		}

		private static IntPtr n_SD_GetBTVersion(IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString(Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBTVersion());
		}

		/// <summary>
		/// The version string is read the same way as the Bluetooth name: one Java string result,
		/// converted and released.
		/// </summary>
		[Register("SD_GetBTVersion", "()Ljava/lang/String;", "GetSD_GetBTVersionHandler")]
		public override string SD_GetBTVersion()
		{
			if (id_SD_GetBTVersion == IntPtr.Zero)
			{
				id_SD_GetBTVersion = JNIEnv.GetMethodID(class_ref, "SD_GetBTVersion", "()Ljava/lang/String;");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(base.Handle, id_SD_GetBTVersion), JniHandleOwnership.TransferLocalRef);
			}
			return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBTVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetSD_GetBatteryStatusHandler()
		{
			if (cb_SD_GetBatteryStatus == null)
			{
				cb_SD_GetBatteryStatus = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetBatteryStatus));
			}
			return cb_SD_GetBatteryStatus;
		}

		/// <summary>
		/// The managed battery value is returned to Java unchanged. Its encoding is decided
		/// entirely by whatever implements SD_GetBatteryStatus.
		/// </summary>
		private static int n_SD_GetBatteryStatus(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBatteryStatus();
		}

		/// <summary>
		/// Register binds this method to SD_GetBatteryStatus()I. Like the other int getters, it
		/// forwards the Java result without checking it.
		/// </summary>
		[Register("SD_GetBatteryStatus", "()I", "GetSD_GetBatteryStatusHandler")]
		public override int SD_GetBatteryStatus()
		{
			if (id_SD_GetBatteryStatus == IntPtr.Zero)
			{
				id_SD_GetBatteryStatus = JNIEnv.GetMethodID(class_ref, "SD_GetBatteryStatus", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetBatteryStatus);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBatteryStatus", "()I"));
		}

		private static Delegate GetSD_GetBootLoaderVersionHandler()
		{
			if (cb_SD_GetBootLoaderVersion == null)
			{
				cb_SD_GetBootLoaderVersion = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_SD_GetBootLoaderVersion));
			}
			return cb_SD_GetBootLoaderVersion;
		}

		private static IntPtr n_SD_GetBootLoaderVersion(IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString(Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBootLoaderVersion());
		}

		/// <summary>
		/// The boot-loader version comes back as a Java string and is converted with
		/// TransferLocalRef, like the other string getters.
		/// </summary>
		[Register("SD_GetBootLoaderVersion", "()Ljava/lang/String;", "GetSD_GetBootLoaderVersionHandler")]
		public override string SD_GetBootLoaderVersion()
		{
			if (id_SD_GetBootLoaderVersion == IntPtr.Zero)
			{
				id_SD_GetBootLoaderVersion = JNIEnv.GetMethodID(class_ref, "SD_GetBootLoaderVersion", "()Ljava/lang/String;");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(base.Handle, id_SD_GetBootLoaderVersion), JniHandleOwnership.TransferLocalRef);
			}
			return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBootLoaderVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetSD_GetBuzzerLevelHandler()
		{
			if (cb_SD_GetBuzzerLevel == null)
			{
				cb_SD_GetBuzzerLevel = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetBuzzerLevel));
			}
			return cb_SD_GetBuzzerLevel;
		}

		private static int n_SD_GetBuzzerLevel(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBuzzerLevel();
		}

		/// <summary>
		/// The buzzer level is an int read from Java with no arguments. Any scale or bounds are
		/// those of the Java method.
		/// </summary>
		[Register("SD_GetBuzzerLevel", "()I", "GetSD_GetBuzzerLevelHandler")]
		public override int SD_GetBuzzerLevel()
		{
			if (id_SD_GetBuzzerLevel == IntPtr.Zero)
			{
				id_SD_GetBuzzerLevel = JNIEnv.GetMethodID(class_ref, "SD_GetBuzzerLevel", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetBuzzerLevel);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBuzzerLevel", "()I"));
		}

		private static Delegate GetSD_GetBuzzerStateHandler()
		{
			if (cb_SD_GetBuzzerState == null)
			{
				cb_SD_GetBuzzerState = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetBuzzerState));
			}
			return cb_SD_GetBuzzerState;
		}

		private static int n_SD_GetBuzzerState(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetBuzzerState();
		}

		[Register("SD_GetBuzzerState", "()I", "GetSD_GetBuzzerStateHandler")]
		public override int SD_GetBuzzerState()
		{
			if (id_SD_GetBuzzerState == IntPtr.Zero)
			{
				id_SD_GetBuzzerState = JNIEnv.GetMethodID(class_ref, "SD_GetBuzzerState", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetBuzzerState);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetBuzzerState", "()I"));
		}

		private static Delegate GetSD_GetChargeStateHandler()
		{
			if (cb_SD_GetChargeState == null)
			{
				cb_SD_GetChargeState = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetChargeState));
			}
			return cb_SD_GetChargeState;
		}

		private static int n_SD_GetChargeState(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetChargeState();
		}

		/// <summary>
		/// The charge state is forwarded as the raw int from Java, with no mapping to managed
		/// values.
		/// </summary>
		[Register("SD_GetChargeState", "()I", "GetSD_GetChargeStateHandler")]
		public override int SD_GetChargeState()
		{
			if (id_SD_GetChargeState == IntPtr.Zero)
			{
				id_SD_GetChargeState = JNIEnv.GetMethodID(class_ref, "SD_GetChargeState", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetChargeState);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetChargeState", "()I"));
		}

		private static Delegate GetSD_GetConnectStateHandler()
		{
			if (cb_SD_GetConnectState == null)
			{
				cb_SD_GetConnectState = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetConnectState));
			}
			return cb_SD_GetConnectState;
		}

		private static int n_SD_GetConnectState(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetConnectState();
		}

		/// <summary>
		/// Declared virtual rather than override, like SD_Connect and SD_Disconnect, so this
		/// connection-state query is also introduced on Reader itself.
		/// </summary>
		[Register("SD_GetConnectState", "()I", "GetSD_GetConnectStateHandler")]
		public virtual int SD_GetConnectState()
		{
			if (id_SD_GetConnectState == IntPtr.Zero)
			{
				id_SD_GetConnectState = JNIEnv.GetMethodID(class_ref, "SD_GetConnectState", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetConnectState);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetConnectState", "()I"));
		}

		private static Delegate GetSD_GetModeKeyEnableStateHandler()
		{
			if (cb_SD_GetModeKeyEnableState == null)
			{
				cb_SD_GetModeKeyEnableState = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetModeKeyEnableState));
			}
			return cb_SD_GetModeKeyEnableState;
		}

		private static int n_SD_GetModeKeyEnableState(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetModeKeyEnableState();
		}

		/// <summary>
		/// Returns the mode-key enable state as Java reports it. Only the int passes through; its
		/// meaning is not decided here.
		/// </summary>
		[Register("SD_GetModeKeyEnableState", "()I", "GetSD_GetModeKeyEnableStateHandler")]
		public override int SD_GetModeKeyEnableState()
		{
			if (id_SD_GetModeKeyEnableState == IntPtr.Zero)
			{
				id_SD_GetModeKeyEnableState = JNIEnv.GetMethodID(class_ref, "SD_GetModeKeyEnableState", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetModeKeyEnableState);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetModeKeyEnableState", "()I"));
		}

		private static Delegate GetSD_GetSerialNumberHandler()
		{
			if (cb_SD_GetSerialNumber == null)
			{
				cb_SD_GetSerialNumber = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_SD_GetSerialNumber));
			}
			return cb_SD_GetSerialNumber;
		}

		private static IntPtr n_SD_GetSerialNumber(IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString(Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetSerialNumber());
		}

		/// <summary>
		/// The serial number is read as a Java string. A null from Java becomes a null managed
		/// string and is not turned into a default value.
		/// </summary>
		[Register("SD_GetSerialNumber", "()Ljava/lang/String;", "GetSD_GetSerialNumberHandler")]
		public override string SD_GetSerialNumber()
		{
			if (id_SD_GetSerialNumber == IntPtr.Zero)
			{
				id_SD_GetSerialNumber = JNIEnv.GetMethodID(class_ref, "SD_GetSerialNumber", "()Ljava/lang/String;");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(base.Handle, id_SD_GetSerialNumber), JniHandleOwnership.TransferLocalRef);
			}
			return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetSerialNumber", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetSD_GetTriggerKeyEnableStateHandler()
		{
			if (cb_SD_GetTriggerKeyEnableState == null)
			{
				cb_SD_GetTriggerKeyEnableState = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetTriggerKeyEnableState));
			}
			return cb_SD_GetTriggerKeyEnableState;
		}

		private static int n_SD_GetTriggerKeyEnableState(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetTriggerKeyEnableState();
		}

		/// <summary>
		/// The trigger-key enable state follows the int-getter pattern: a cached ID, the exact-type
		/// test and the value returned unchanged.
		/// </summary>
		[Register("SD_GetTriggerKeyEnableState", "()I", "GetSD_GetTriggerKeyEnableStateHandler")]
		public override int SD_GetTriggerKeyEnableState()
		{
			if (id_SD_GetTriggerKeyEnableState == IntPtr.Zero)
			{
				id_SD_GetTriggerKeyEnableState = JNIEnv.GetMethodID(class_ref, "SD_GetTriggerKeyEnableState", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetTriggerKeyEnableState);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetTriggerKeyEnableState", "()I"));
		}

		private static Delegate GetSD_GetTriggerModeHandler()
		{
			if (cb_SD_GetTriggerMode == null)
			{
				cb_SD_GetTriggerMode = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_SD_GetTriggerMode));
			}
			return cb_SD_GetTriggerMode;
		}

		private static int n_SD_GetTriggerMode(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetTriggerMode();
		}

		/// <summary>
		/// This reads the trigger mode that SB_SetBarcodeTriggerMode sets, as an int through its
		/// own method ID.
		/// </summary>
		[Register("SD_GetTriggerMode", "()I", "GetSD_GetTriggerModeHandler")]
		public override int SD_GetTriggerMode()
		{
			if (id_SD_GetTriggerMode == IntPtr.Zero)
			{
				id_SD_GetTriggerMode = JNIEnv.GetMethodID(class_ref, "SD_GetTriggerMode", "()I");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallIntMethod(base.Handle, id_SD_GetTriggerMode);
			}
			return JNIEnv.CallNonvirtualIntMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetTriggerMode", "()I"));
		}

		private static Delegate GetSD_GetVersionHandler()
		{
			if (cb_SD_GetVersion == null)
			{
				cb_SD_GetVersion = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_SD_GetVersion));
			}
			return cb_SD_GetVersion;
		}

		private static IntPtr n_SD_GetVersion(IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString(Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_GetVersion());
		}

		/// <summary>
		/// The general version string is fetched with its own method ID, separate from the
		/// Bluetooth and boot-loader version IDs.
		/// </summary>
		[Register("SD_GetVersion", "()Ljava/lang/String;", "GetSD_GetVersionHandler")]
		public override string SD_GetVersion()
		{
			if (id_SD_GetVersion == IntPtr.Zero)
			{
				id_SD_GetVersion = JNIEnv.GetMethodID(class_ref, "SD_GetVersion", "()Ljava/lang/String;");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(base.Handle, id_SD_GetVersion), JniHandleOwnership.TransferLocalRef);
			}
			return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_GetVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

		private static Delegate GetSD_OpenHandler()
		{
			if (cb_SD_Open == null)
			{
				cb_SD_Open = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_SD_Open));
			}
			return cb_SD_Open;
		}

		private static bool n_SD_Open(IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SD_Open();
		}

		/// <summary>
		/// Register binds this no-argument SD_Open()Z, and the Java boolean is returned as a C#
		/// bool.
		/// </summary>
		[Register("SD_Open", "()Z", "GetSD_OpenHandler")]
		public override bool SD_Open()
		{
			if (id_SD_Open == IntPtr.Zero)
			{
				id_SD_Open = JNIEnv.GetMethodID(class_ref, "SD_Open", "()Z");
			}
			if (GetType() == ThresholdType)
			{
				return JNIEnv.CallBooleanMethod(base.Handle, id_SD_Open);
			}
			return JNIEnv.CallNonvirtualBooleanMethod(base.Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "SD_Open", "()Z"));
		}

		/// <summary>
		/// This handler is for the SD_Open overload that takes a java.lang.String. The signature
		/// suffix in the field and method names keeps its cached delegate apart from the
		/// no-argument SD_Open handler.
		/// </summary>
		private static Delegate GetSD_Open_Ljava_lang_String_Handler()
		{
			if (cb_SD_Open_Ljava_lang_String_ == null)
			{
				// The delegate shape adds one IntPtr for the incoming Java string reference before
				// the bool result, matching that overload's signature.
				cb_SD_Open_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_SD_Open_Ljava_lang_String_));
			}
			return cb_SD_Open_Ljava_lang_String_;
		}
	}
}
