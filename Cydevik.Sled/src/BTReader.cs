/*
 * Lets managed code call a Java reader object through JNI, and lets Java call back into managed
 * overrides of its barcode methods. A call from C# resolves a JNI method ID once and caches it. It
 * then uses virtual dispatch for a plain BTReader and non-virtual dispatch for a managed subclass,
 * so a subclass that calls base reaches the Java body instead of looping back into itself. A call
 * from Java enters through a static n_ callback, which turns the receiver handle back into its
 * managed wrapper and calls the virtual C# method. The cached class reference and the static
 * delegate and method-ID fields are shared by every BTReader instance in the process.
 */
using System;
using Android.Runtime;

#pragma warning disable 1591


namespace Cydevik.Sled
{
	// Metadata.xml XPath class reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']"
	[global::Android.Runtime.Register ("co/kr/cydevik/sled/BTReader", DoNotGenerateAcw=true)]
	public partial class BTReader : global::Cydevik.Sled.AbstractReader, global::Cydevik.Sled.IBluetoothManager {

		/// <summary>
		/// Cache slot that JNIEnv.FindClass fills with the Java class reference. It starts as
		/// IntPtr.Zero and is passed by ref so that later reads of class_ref reuse the stored
		/// reference instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method-ID lookup in this class goes through this property. All instances and all
		/// bound methods therefore resolve IDs against the same Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The name is in JNI internal form, with slashes instead of dots, and must stay
				// identical to the name in the Register attribute on the class. If they differ,
				// lookups resolve a different class or fail.
				return JNIEnv.FindClass ("co/kr/cydevik/sled/BTReader", ref java_class_handle);
			}
		}

		/// <summary>
		/// This is the Java class that the non-virtual calls target. Together with ThresholdType it
		/// lets each bound method tell an exact BTReader apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each method compares this with GetType(). A managed subclass of BTReader gives a
		/// different Type, which switches the call from CallIntMethod or CallVoidMethod to the
		/// CallNonvirtual variant against ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (BTReader); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The transfer argument
		/// tells the base class whether the wrapper takes over the given JNI reference or leaves
		/// its release to the caller.
		/// </summary>
		protected BTReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of BC_GetBarcodeKeyFormat. It stays null until the
		/// handler getter below first runs.
		/// </summary>
		static Delegate cb_BC_GetBarcodeKeyFormat;
#pragma warning disable 0169
		/// <summary>
		/// The third argument of the Register attribute names this method, so the runtime calls it
		/// to get the delegate it binds to the Java method. The null check means every binding
		/// reuses one delegate instead of building a new one.
		/// </summary>
		static Delegate GetBC_GetBarcodeKeyFormatHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so that a managed exception is
			// handled at the JNI boundary instead of unwinding through Java frames. The (env,
			// this) to int shape matches the "()I" signature.
			if (cb_BC_GetBarcodeKeyFormat == null)
				cb_BC_GetBarcodeKeyFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeKeyFormat);
			return cb_BC_GetBarcodeKeyFormat;
		}

		/// <summary>
		/// Runs when Java invokes the method on an object with a managed peer. Because the call
		/// below is virtual, a C# override in a subclass runs rather than only the bound body.
		/// </summary>
		static int n_BC_GetBarcodeKeyFormat (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the receiver reference belongs to the incoming JNI
			// call. The wrapper must not release it.
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeKeyFormat ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method ID for BC_GetBarcodeKeyFormat. IntPtr.Zero means it has not been
		/// looked up yet, so the first call resolves it and later calls reuse it.
		/// </summary>
		static IntPtr id_BC_GetBarcodeKeyFormat;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeKeyFormat' and count(parameter)=0]"
		[Register ("BC_GetBarcodeKeyFormat", "()I", "GetBC_GetBarcodeKeyFormatHandler")]
		public override int BC_GetBarcodeKeyFormat ()
		{
			// The lookup uses class_ref and the exact "()I" descriptor, meaning no arguments and
			// an int result. A mismatch with the Java method would make the lookup fail.
			if (id_BC_GetBarcodeKeyFormat == IntPtr.Zero)
				id_BC_GetBarcodeKeyFormat = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeKeyFormat", "()I");
			// Worked case: for an exact BTReader, GetType() equals typeof(BTReader) and
			// CallIntMethod dispatches normally. For a managed class Sub : BTReader whose override
			// calls base.BC_GetBarcodeKeyFormat(), GetType() is Sub, so the else branch runs
			// BTReader's Java body directly. A virtual call there would re-enter Sub's override
			// through the Java callback without end.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeKeyFormat);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeKeyFormat", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_GetBarcodeMultiScanNumber. It is
		/// filled on first use and shared by all instances.
		/// </summary>
		static Delegate cb_BC_GetBarcodeMultiScanNumber;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on BC_GetBarcodeMultiScanNumber names this getter, which builds
		/// the callback delegate once and returns it on every later request.
		/// </summary>
		static Delegate GetBC_GetBarcodeMultiScanNumberHandler ()
		{
			if (cb_BC_GetBarcodeMultiScanNumber == null)
				cb_BC_GetBarcodeMultiScanNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanNumber);
			return cb_BC_GetBarcodeMultiScanNumber;
		}

		/// <summary>
		/// Converts the Java receiver back into its managed BTReader, then calls the virtual method
		/// so that any override supplies the int sent back to Java.
		/// </summary>
		static int n_BC_GetBarcodeMultiScanNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeMultiScanNumber ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for BC_GetBarcodeMultiScanNumber, shared across instances and filled on
		/// the first managed call.
		/// </summary>
		static IntPtr id_BC_GetBarcodeMultiScanNumber;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeMultiScanNumber' and count(parameter)=0]"
		[Register ("BC_GetBarcodeMultiScanNumber", "()I", "GetBC_GetBarcodeMultiScanNumberHandler")]
		public override int BC_GetBarcodeMultiScanNumber ()
		{
			if (id_BC_GetBarcodeMultiScanNumber == IntPtr.Zero)
				id_BC_GetBarcodeMultiScanNumber = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanNumber", "()I");
			// Same dispatch rule as the other methods: virtual for an exact BTReader, non-virtual
			// against ThresholdClass for a managed subclass. This keeps a base call from
			// recursing.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanNumber);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanNumber", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_GetBarcodeMultiScanState.
		/// </summary>
		static Delegate cb_BC_GetBarcodeMultiScanState;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate only when the cache is still null, so repeated registration reuses
		/// the first instance.
		/// </summary>
		static Delegate GetBC_GetBarcodeMultiScanStateHandler ()
		{
			if (cb_BC_GetBarcodeMultiScanState == null)
				cb_BC_GetBarcodeMultiScanState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanState);
			return cb_BC_GetBarcodeMultiScanState;
		}

		/// <summary>
		/// Callback body that hands the call to the managed BC_GetBarcodeMultiScanState, so an
		/// override's int result is what Java receives.
		/// </summary>
		static int n_BC_GetBarcodeMultiScanState (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeMultiScanState ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved JNI method ID for BC_GetBarcodeMultiScanState. It starts as IntPtr.Zero
		/// by default.
		/// </summary>
		static IntPtr id_BC_GetBarcodeMultiScanState;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeMultiScanState' and count(parameter)=0]"
		[Register ("BC_GetBarcodeMultiScanState", "()I", "GetBC_GetBarcodeMultiScanStateHandler")]
		public override int BC_GetBarcodeMultiScanState ()
		{
			if (id_BC_GetBarcodeMultiScanState == IntPtr.Zero)
				id_BC_GetBarcodeMultiScanState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanState", "()I");
			// A managed subclass takes the else branch, which looks up the method ID on
			// ThresholdClass each time instead of using the cached field.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanState);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanState", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_GetBarcodeMultiScanType.
		/// </summary>
		static Delegate cb_BC_GetBarcodeMultiScanType;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of BC_GetBarcodeMultiScanType. The (env, this) to int
		/// shape must match the "()I" descriptor there.
		/// </summary>
		static Delegate GetBC_GetBarcodeMultiScanTypeHandler ()
		{
			if (cb_BC_GetBarcodeMultiScanType == null)
				cb_BC_GetBarcodeMultiScanType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeMultiScanType);
			return cb_BC_GetBarcodeMultiScanType;
		}

		/// <summary>
		/// Resolves the managed wrapper for the Java receiver and forwards to the virtual
		/// BC_GetBarcodeMultiScanType.
		/// </summary>
		static int n_BC_GetBarcodeMultiScanType (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeMultiScanType ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for BC_GetBarcodeMultiScanType, resolved once against class_ref.
		/// </summary>
		static IntPtr id_BC_GetBarcodeMultiScanType;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeMultiScanType' and count(parameter)=0]"
		[Register ("BC_GetBarcodeMultiScanType", "()I", "GetBC_GetBarcodeMultiScanTypeHandler")]
		public override int BC_GetBarcodeMultiScanType ()
		{
			if (id_BC_GetBarcodeMultiScanType == IntPtr.Zero)
				id_BC_GetBarcodeMultiScanType = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeMultiScanType", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeMultiScanType);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeMultiScanType", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_GetBarcodeState.
		/// </summary>
		static Delegate cb_BC_GetBarcodeState;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate that the runtime binds for BC_GetBarcodeState.
		/// </summary>
		static Delegate GetBC_GetBarcodeStateHandler ()
		{
			if (cb_BC_GetBarcodeState == null)
				cb_BC_GetBarcodeState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeState);
			return cb_BC_GetBarcodeState;
		}

		/// <summary>
		/// Turns the incoming handle into its BTReader wrapper, then calls the virtual getter so an
		/// override can answer.
		/// </summary>
		static int n_BC_GetBarcodeState (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeState ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for BC_GetBarcodeState. Zero means not yet looked up.
		/// </summary>
		static IntPtr id_BC_GetBarcodeState;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeState' and count(parameter)=0]"
		[Register ("BC_GetBarcodeState", "()I", "GetBC_GetBarcodeStateHandler")]
		public override int BC_GetBarcodeState ()
		{
			if (id_BC_GetBarcodeState == IntPtr.Zero)
				id_BC_GetBarcodeState = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeState", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeState);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeState", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_GetBarcodeTriggerMode.
		/// </summary>
		static Delegate cb_BC_GetBarcodeTriggerMode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the wrapped callback on first request and returns the stored one afterwards.
		/// </summary>
		static Delegate GetBC_GetBarcodeTriggerModeHandler ()
		{
			if (cb_BC_GetBarcodeTriggerMode == null)
				cb_BC_GetBarcodeTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_GetBarcodeTriggerMode);
			return cb_BC_GetBarcodeTriggerMode;
		}

		/// <summary>
		/// Forwards a Java call of BC_GetBarcodeTriggerMode to the managed virtual method and
		/// returns its int.
		/// </summary>
		static int n_BC_GetBarcodeTriggerMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_GetBarcodeTriggerMode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Lazily resolved JNI method ID for BC_GetBarcodeTriggerMode.
		/// </summary>
		static IntPtr id_BC_GetBarcodeTriggerMode;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_GetBarcodeTriggerMode' and count(parameter)=0]"
		[Register ("BC_GetBarcodeTriggerMode", "()I", "GetBC_GetBarcodeTriggerModeHandler")]
		public override int BC_GetBarcodeTriggerMode ()
		{
			if (id_BC_GetBarcodeTriggerMode == IntPtr.Zero)
				id_BC_GetBarcodeTriggerMode = JNIEnv.GetMethodID (class_ref, "BC_GetBarcodeTriggerMode", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_GetBarcodeTriggerMode);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_GetBarcodeTriggerMode", "()I"));
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed path of BC_PauseBarcode.
		/// </summary>
		static Delegate cb_BC_PauseBarcode;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on BC_PauseBarcode. The delegate is created once and
		/// cached.
		/// </summary>
		static Delegate GetBC_PauseBarcodeHandler ()
		{
			if (cb_BC_PauseBarcode == null)
				cb_BC_PauseBarcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_PauseBarcode);
			return cb_BC_PauseBarcode;
		}

		/// <summary>
		/// Calls the managed BC_PauseBarcode for the Java receiver, so an override's int result
		/// reaches Java.
		/// </summary>
		static int n_BC_PauseBarcode (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_PauseBarcode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for the parameterless BC_PauseBarcode.
		/// </summary>
		static IntPtr id_BC_PauseBarcode;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_PauseBarcode' and count(parameter)=0]"
		[Register ("BC_PauseBarcode", "()I", "GetBC_PauseBarcodeHandler")]
		public override int BC_PauseBarcode ()
		{
			if (id_BC_PauseBarcode == IntPtr.Zero)
				id_BC_PauseBarcode = JNIEnv.GetMethodID (class_ref, "BC_PauseBarcode", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_PauseBarcode);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_PauseBarcode", "()I"));
		}

		/// <summary>
		/// Delegate cache for the parameterless "()I" BC_ResumeBarcode. The listener overload keeps
		/// its own separate cache.
		/// </summary>
		static Delegate cb_BC_ResumeBarcode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback for the int-returning overload only. Its Func shape would not fit
		/// the void listener signature.
		/// </summary>
		static Delegate GetBC_ResumeBarcodeHandler ()
		{
			if (cb_BC_ResumeBarcode == null)
				cb_BC_ResumeBarcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_BC_ResumeBarcode);
			return cb_BC_ResumeBarcode;
		}

		/// <summary>
		/// Forwards to the parameterless managed BC_ResumeBarcode. C# overload resolution picks it
		/// because no argument is passed.
		/// </summary>
		static int n_BC_ResumeBarcode (IntPtr jnienv, IntPtr native__this)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_ResumeBarcode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the "()I" overload. It must not be reused for the listener overload,
		/// because JNI IDs are tied to the full signature.
		/// </summary>
		static IntPtr id_BC_ResumeBarcode;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_ResumeBarcode' and count(parameter)=0]"
		[Register ("BC_ResumeBarcode", "()I", "GetBC_ResumeBarcodeHandler")]
		public override int BC_ResumeBarcode ()
		{
			if (id_BC_ResumeBarcode == IntPtr.Zero)
				id_BC_ResumeBarcode = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "()I");
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_BC_ResumeBarcode);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_ResumeBarcode", "()I"));
		}

		/// <summary>
		/// The overload taking a listener maps to a void Java method with the signature
		/// "(Lco/kr/cydevik/sled/BCResumeListener;)V", separate from the parameterless int
		/// overload above.
		/// </summary>
		static Delegate cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
#pragma warning disable 0169
		/// <summary>
		/// Uses an Action instead of a Func because the Java method returns void. The third IntPtr
		/// carries the listener argument.
		/// </summary>
		static Delegate GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler ()
		{
			if (cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ == null)
				cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_);
			return cb_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
		}

		/// <summary>
		/// Receives the receiver and the listener as raw JNI references and converts both before
		/// calling the managed overload.
		/// </summary>
		static void n_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener handle becomes an IBCResumeListener wrapper. DoNotTransfer leaves the
			// reference to the JNI frame, as with the receiver.
			global::Cydevik.Sled.IBCResumeListener p0 = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.IBCResumeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BC_ResumeBarcode (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate method-ID cache for the listener overload, resolved with its own "(L...;)V"
		/// descriptor.
		/// </summary>
		static IntPtr id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='co.kr.cydevik.sled']/class[@name='BTReader']/method[@name='BC_ResumeBarcode' and count(parameter)=1 and parameter[1][@type='co.kr.cydevik.sled.BCResumeListener']]"
		[Register ("BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V", "GetBC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_Handler")]
		public override unsafe void BC_ResumeBarcode (global::Cydevik.Sled.IBCResumeListener p0)
		{
			if (id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ == IntPtr.Zero)
				id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_ = JNIEnv.GetMethodID (class_ref, "BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V");
			// stackalloc places the one-element argument array on the stack for the duration of
			// this call only, which is why the method is unsafe. The pointer must not outlive the
			// call.
			JValue* __args = stackalloc JValue [1];
			// Slot 0 holds the listener's Java reference, matching the single object parameter in
			// the descriptor.
			__args [0] = new JValue (p0);
			// Uses the same virtual or non-virtual choice as the int methods, but through the void
			// call variants with the argument array.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_BC_ResumeBarcode_Lco_kr_cydevik_sled_BCResumeListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "BC_ResumeBarcode", "(Lco/kr/cydevik/sled/BCResumeListener;)V"), __args);
		}

		/// <summary>
		/// Delegate cache for BC_SetBarcodeKeyFormat. The _I suffix marks the single Java int
		/// parameter, which keeps the name apart from any other overload.
		/// </summary>
		static Delegate cb_BC_SetBarcodeKeyFormat_I;
#pragma warning disable 0169
		/// <summary>
		/// The Func takes env, receiver and the int argument and returns int, mirroring a "(I)I"
		/// Java method.
		/// </summary>
		static Delegate GetBC_SetBarcodeKeyFormat_IHandler ()
		{
			if (cb_BC_SetBarcodeKeyFormat_I == null)
				cb_BC_SetBarcodeKeyFormat_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_BC_SetBarcodeKeyFormat_I);
			return cb_BC_SetBarcodeKeyFormat_I;
		}

		/// <summary>
		/// The int argument needs no conversion, so p0 passes straight to the managed method while
		/// only the receiver is resolved.
		/// </summary>
		static int n_BC_SetBarcodeKeyFormat_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Cydevik.Sled.BTReader __this = global::Java.Lang.Object.GetObject<global::Cydevik.Sled.BTReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BC_SetBarcodeKeyFormat (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for BC_SetBarcodeKeyFormat. Like every static here, it starts as
		/// IntPtr.Zero.
		/// </summary>
		static IntPtr id_BC_SetBarcodeKeyFormat_I;
		/// <summary>
		/// The following pairs use the same naming scheme. Each suffix spells the Java parameter
		/// types: _I is int, _Z is boolean, _Ljava_lang_String_ is java.lang.String. For example,
		/// _IIILjava_lang_String_ means three ints followed by a String.
		/// </summary>
		static Delegate cb_BC_SetBarcodeMultiScan_I;
		static IntPtr id_BC_SetBarcodeMultiScan_I;
		static Delegate cb_BC_SetBarcodeMultiScanNumber_I;
		static IntPtr id_BC_SetBarcodeMultiScanNumber_I;
		static Delegate cb_BC_SetBarcodeMultiScanType_I;
		static IntPtr id_BC_SetBarcodeMultiScanType_I;
		static Delegate cb_BC_SetBarcodeTriggerMode_I;
		static IntPtr id_BC_SetBarcodeTriggerMode_I;
		static Delegate cb_BC_SetTriggerState_Z;
		static IntPtr id_BC_SetTriggerState_Z;
		/// <summary>
		/// The suffix marks a single String parameter for BT_Connect.
		/// </summary>
		static Delegate cb_BT_Connect_Ljava_lang_String_;
		static IntPtr id_BT_Connect_Ljava_lang_String_;
		static Delegate cb_BT_Disable;
		static IntPtr id_BT_Disable;
		static Delegate cb_BT_Disconnect;
		static IntPtr id_BT_Disconnect;
		static Delegate cb_BT_Enable;
		static IntPtr id_BT_Enable;
		static Delegate cb_BT_GetConnectState;
		static IntPtr id_BT_GetConnectState;
		static Delegate cb_BT_GetConnectedDeviceAddr;
		static IntPtr id_BT_GetConnectedDeviceAddr;
		static Delegate cb_BT_GetConnectedDeviceName;
		static IntPtr id_BT_GetConnectedDeviceName;
		static Delegate cb_BT_GetPairedDevices;
		static IntPtr id_BT_GetPairedDevices;
		static Delegate cb_BT_IsEnabled;
		static IntPtr id_BT_IsEnabled;
		static Delegate cb_BT_StartScan;
		static IntPtr id_BT_StartScan;
		static Delegate cb_BT_StopScan;
		static IntPtr id_BT_StopScan;
		static Delegate cb_BT_UnpairAllDevices;
		static IntPtr id_BT_UnpairAllDevices;
		static Delegate cb_BT_UnpairDevice_Ljava_lang_String_;
		static IntPtr id_BT_UnpairDevice_Ljava_lang_String_;
		/// <summary>
		/// RF_BlockErase and RF_BlockPermalock both take three ints and a String, so their suffixes
		/// match even though the methods differ.
		/// </summary>
		static Delegate cb_RF_BlockErase_IIILjava_lang_String_;
		static IntPtr id_RF_BlockErase_IIILjava_lang_String_;
		static Delegate cb_RF_BlockPermalock_IIILjava_lang_String_;
		static IntPtr id_RF_BlockPermalock_IIILjava_lang_String_;
		static Delegate cb_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_;
		static IntPtr id_RF_BlockWrite_IILjava_lang_String_Ljava_lang_String_;
		static Delegate cb_RF_GetAccessTimeout;
		static IntPtr id_RF_GetAccessTimeout;
		static Delegate cb_RF_GetAvailableRegionAtThisDevice;
		static IntPtr id_RF_GetAvailableRegionAtThisDevice;
		static Delegate cb_RF_GetDutyCycle;
		static IntPtr id_RF_GetDutyCycle;
		static Delegate cb_RF_GetDwelltime;
		static IntPtr id_RF_GetDwelltime;
		static Delegate cb_RF_GetInventorySessionTarget;
		static IntPtr id_RF_GetInventorySessionTarget;
		static Delegate cb_RF_GetLibVersion;
		static IntPtr id_RF_GetLibVersion;
		static Delegate cb_RF_GetMaxSingulationControl;
		static IntPtr id_RF_GetMaxSingulationControl;
		static Delegate cb_RF_GetMinSingulationControl;
		static IntPtr id_RF_GetMinSingulationControl;
		static Delegate cb_RF_GetRFIDVersion;
		static IntPtr id_RF_GetRFIDVersion;
		static Delegate cb_RF_GetRFMode;
		static IntPtr id_RF_GetRFMode;
		static Delegate cb_RF_GetRadioPowerState;
		static IntPtr id_RF_GetRadioPowerState;
		static Delegate cb_RF_GetRegion;
		static IntPtr id_RF_GetRegion;
		static Delegate cb_RF_GetRssiTrackingState;
		static IntPtr id_RF_GetRssiTrackingState;
		static Delegate cb_RF_GetSelection;
		static IntPtr id_RF_GetSelection;
		static Delegate cb_RF_GetSelectionFlag;
		static IntPtr id_RF_GetSelectionFlag;
		static Delegate cb_RF_GetSession;
		static IntPtr id_RF_GetSession;
		static Delegate cb_RF_GetSingulationControl;
		static IntPtr id_RF_GetSingulationControl;
		static Delegate cb_RF_GetToggle;
		static IntPtr id_RF_GetToggle;
		static Delegate cb_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_KILL_Ljava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_LOCK_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_RF_ModuleReboot;
		static IntPtr id_RF_ModuleReboot;
		/// <summary>
		/// _ZZZ marks three boolean parameters, and the same suffix appears on
		/// RF_PerformInventoryWithLocating below.
		/// </summary>
		static Delegate cb_RF_PerformInventory_ZZZ;
		static IntPtr id_RF_PerformInventory_ZZZ;
		static Delegate cb_RF_PerformInventoryForLocating_Ljava_lang_String_;
		static IntPtr id_RF_PerformInventoryForLocating_Ljava_lang_String_;
		static Delegate cb_RF_PerformInventoryWithLocating_ZZZ;
		static IntPtr id_RF_PerformInventoryWithLocating_ZZZ;
		/// <summary>
		/// Three ints, a String and a boolean, in that order. The suffix order follows the Java
		/// parameter order.
		/// </summary>
		static Delegate cb_RF_READ_IIILjava_lang_String_Z;
		static IntPtr id_RF_READ_IIILjava_lang_String_Z;
		static Delegate cb_RF_RemoveSelection;
		static IntPtr id_RF_RemoveSelection;
		static Delegate cb_RF_ResetConfigToFactoryDefaults;
		static IntPtr id_RF_ResetConfigToFactoryDefaults;
		static Delegate cb_RF_SetAccessTimeout_I;
		static IntPtr id_RF_SetAccessTimeout_I;
		static Delegate cb_RF_SetDutyCycle_I;
		static IntPtr id_RF_SetDutyCycle_I;
		static Delegate cb_RF_SetDwelltime_I;
		static IntPtr id_RF_SetDwelltime_I;
		static Delegate cb_RF_SetInventorySessionTarget_I;
		static IntPtr id_RF_SetInventorySessionTarget_I;
		static Delegate cb_RF_SetRFMode_I;
		static IntPtr id_RF_SetRFMode_I;
		static Delegate cb_RF_SetRadioPowerState_I;
		static IntPtr id_RF_SetRadioPowerState_I;
		static Delegate cb_RF_SetRegion_I;
		static IntPtr id_RF_SetRegion_I;
		static Delegate cb_RF_SetRssiTrackingState_I;
		static IntPtr id_RF_SetRssiTrackingState_I;
		/// <summary>
		/// A parameter of a class type is encoded by its full Java name with underscores, here
		/// co.kr.cydevik.sled.SelectionCriterias.
		/// </summary>
		static Delegate cb_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
		static IntPtr id_RF_SetSelection_Lco_kr_cydevik_sled_SelectionCriterias_;
		static Delegate cb_RF_SetSelectionFlag_I;
		static IntPtr id_RF_SetSelectionFlag_I;
		static Delegate cb_RF_SetSession_I;
		static IntPtr id_RF_SetSession_I;
		static Delegate cb_RF_SetSingulationControl_III;
		static IntPtr id_RF_SetSingulationControl_III;
		static Delegate cb_RF_SetToggle_I;
		static IntPtr id_RF_SetToggle_I;
		static Delegate cb_RF_StopInventory;
		static IntPtr id_RF_StopInventory;
		static Delegate cb_RF_UpdateRFIDFirmware_Ljava_lang_String_;
		static IntPtr id_RF_UpdateRFIDFirmware_Ljava_lang_String_;
		static Delegate cb_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_WRITE_IILjava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_WriteAccessPassword_Ljava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_WriteKillPassword_Ljava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
		static IntPtr id_RF_WriteTagID_ILjava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_SB_EnableAim_Z;
		static IntPtr id_SB_EnableAim_Z;
		static Delegate cb_SB_EnableBarcodeScanner_Z;
		static IntPtr id_SB_EnableBarcodeScanner_Z;
		static Delegate cb_SB_EnableBarcodeSound_Z;
		static IntPtr id_SB_EnableBarcodeSound_Z;
		/// <summary>
		/// SB_EnableIllumination has two overloads, one with a single boolean and one with a
		/// boolean plus a byte array, which is what arrayB marks. Each overload gets its own
		/// delegate and ID fields.
		/// </summary>
		static Delegate cb_SB_EnableIllumination_Z;
		static IntPtr id_SB_EnableIllumination_Z;
		static Delegate cb_SB_EnableIllumination_ZarrayB;
		static IntPtr id_SB_EnableIllumination_ZarrayB;
		static Delegate cb_SB_GetBarcodePresetValue_I;
		static IntPtr id_SB_GetBarcodePresetValue_I;
		static Delegate cb_SB_GetBarcodeSoundState;
		static IntPtr id_SB_GetBarcodeSoundState;
		static Delegate cb_SB_GetBarcodeTriggerMode;
		static IntPtr id_SB_GetBarcodeTriggerMode;
		static Delegate cb_SB_GetParamValue_I;
		static IntPtr id_SB_GetParamValue_I;
		static Delegate cb_SB_GetRevision;
		static IntPtr id_SB_GetRevision;
		static Delegate cb_SB_ResetBarcodeConfiguration;
		static IntPtr id_SB_ResetBarcodeConfiguration;
		static Delegate cb_SB_SetBarcodePresetValue_ILjava_lang_String_;
		static IntPtr id_SB_SetBarcodePresetValue_ILjava_lang_String_;
		static Delegate cb_SB_SetBarcodeTriggerMode_I;
		static IntPtr id_SB_SetBarcodeTriggerMode_I;
		static Delegate cb_SB_SetParamValue_II;
		static IntPtr id_SB_SetParamValue_II;
		static Delegate cb_SB_StartScan_Z;
		static IntPtr id_SB_StartScan_Z;
		static Delegate cb_SD_Close;
		static IntPtr id_SD_Close;
		static Delegate cb_SD_GetAutoSleepTimeout;
		static IntPtr id_SD_GetAutoSleepTimeout;
		static Delegate cb_SD_GetBTName;
		static IntPtr id_SD_GetBTName;
		static Delegate cb_SD_GetBTVersion;
		static IntPtr id_SD_GetBTVersion;
		static Delegate cb_SD_GetBatteryStatus;
		static IntPtr id_SD_GetBatteryStatus;
		static Delegate cb_SD_GetBootLoaderVersion;
		static IntPtr id_SD_GetBootLoaderVersion;
		static Delegate cb_SD_GetBuzzerLevel;
		static IntPtr id_SD_GetBuzzerLevel;
		static Delegate cb_SD_GetBuzzerState;
		static IntPtr id_SD_GetBuzzerState;
		static Delegate cb_SD_GetChargeState;
		static IntPtr id_SD_GetChargeState;
		static Delegate cb_SD_GetModeKeyEnableState;
		static IntPtr id_SD_GetModeKeyEnableState;
		static Delegate cb_SD_GetSerialNumber;
		static IntPtr id_SD_GetSerialNumber;
		static Delegate cb_SD_GetTriggerKeyEnableState;
		static IntPtr id_SD_GetTriggerKeyEnableState;
		static Delegate cb_SD_GetTriggerMode;
		static IntPtr id_SD_GetTriggerMode;
		static Delegate cb_SD_GetVersion;
		static IntPtr id_SD_GetVersion;
		/// <summary>
		/// SD_Open exists with no parameters and with one String parameter. The suffix is the only
		/// thing that keeps their caches apart.
		/// </summary>
		static Delegate cb_SD_Open;
		static IntPtr id_SD_Open;
		static Delegate cb_SD_Open_Ljava_lang_String_;
		static IntPtr id_SD_Open_Ljava_lang_String_;
		static Delegate cb_SD_ResetConfiguration;
		static IntPtr id_SD_ResetConfiguration;
		static Delegate cb_SD_SetAutoSleepTimeout_I;
		static IntPtr id_SD_SetAutoSleepTimeout_I;
		static Delegate cb_SD_SetBTName_Ljava_lang_String_;
		static IntPtr id_SD_SetBTName_Ljava_lang_String_;
		static Delegate cb_SD_SetBuzzerEnable_I;
		static IntPtr id_SD_SetBuzzerEnable_I;
		static Delegate cb_SD_SetBuzzerLevel_I;
		static IntPtr id_SD_SetBuzzerLevel_I;
		static Delegate cb_SD_SetModeKeyEnable_I;
		static IntPtr id_SD_SetModeKeyEnable_I;
		static Delegate cb_SD_SetTriggerKeyEnable_I;
		static IntPtr id_SD_SetTriggerKeyEnable_I;
		static Delegate cb_SD_SetTriggerMode_I;
		static IntPtr id_SD_SetTriggerMode_I;
		static Delegate cb_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
		static IntPtr id_SD_SmartUpdateSLEDFirmware_Ljava_lang_String_;
		static Delegate cb_SD_UpdateSLEDFirmware_Ljava_lang_String_;
		static IntPtr id_SD_UpdateSLEDFirmware_Ljava_lang_String_;
		/// <summary>
		/// The suffix encodes two parameters, an android.content.Context followed by an
		/// android.os.Handler.
		/// </summary>
		static IntPtr id_getReader_Landroid_content_Context_Landroid_os_Handler_;
	}
}
#pragma warning restore 0169
