/*
 * Exposes a Java USB scanner class, its connection-state enum, its three listener interfaces and
 * its runnable reader to managed code over JNI. Each managed call looks up the Java method by a
 * name-plus-signature string through the static `_members` table and invokes it on the Java peer
 * that `Handle` points to. Each virtual method also has a static `n_*` entry point and a lazily
 * created delegate, so a Java call on a managed subclass lands in the managed override. Array
 * arguments are copied into fresh Java arrays before a call and copied back afterwards, which is
 * how output buffers and returned byte counts reach the caller. Each listener has an Invoker,
 * which wraps a Java implementation for managed callers, and an Implementor, which forwards Java
 * callbacks to a managed `EventHandler`.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Honeywell.Hedc_usb_com
{
	// Metadata.xml XPath class reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']"
	[Register ("honeywell/hedc_usb_com/HEDCUsbCom", DoNotGenerateAcw=true)]
	public class HEDCUsbCom : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/field[@name='m_AlertDlg']"
		[Register ("m_AlertDlg")]
		protected global::Android.App.AlertDialog.Builder MAlertDlg {
			// Reads the Java instance field by an id made of the field name and its JNI type
			// descriptor. The returned local reference is handed to the wrapper with
			// TransferLocalRef, so no explicit delete follows here.
			get {
				const string __id = "m_AlertDlg.Landroid/app/AlertDialog$Builder;";
				
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<Android.App.AlertDialog.Builder> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Stores a value into the Java field. The local reference is made only for the
			// duration of the JNI set call.
			set {
				const string __id = "m_AlertDlg.Landroid/app/AlertDialog$Builder;";
				
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Deleting the local reference after the set is enough, because the Java field
					// now holds the object itself. Skipping this would leak one local reference
					// per assignment, and a thread can hold only a limited number of them.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Holds one per-type cache of the Java class and its member ids, keyed by the JNI class
		/// name. Every field access and method call in this class goes through it. It is static
		/// readonly so the class lookup happens once per type rather than once per call.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom", typeof (HEDCUsbCom));
		
		/// <summary>
		/// Raw handle of the Java class, taken from the cached peer type. It does not create a new
		/// reference on each read.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class and managed type
		/// this wrapper is bound to. The base class compares an instance's runtime type against
		/// them when choosing how to dispatch to Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The ownership flag says
		/// whether the wrapper takes over the passed reference.
		/// </summary>
		protected HEDCUsbCom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/constructor[@name='HEDCUsbCom' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='honeywell.hedc_usb_com.HEDCUsbCom.OnConnectionStateListener'] and parameter[3][@type='honeywell.hedc_usb_com.HEDCUsbCom.OnBarcodeListener'] and parameter[4][@type='honeywell.hedc_usb_com.HEDCUsbCom.OnImageListener']]"
		[Register (".ctor", "(Landroid/content/Context;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnConnectionStateListener;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnBarcodeListener;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnImageListener;)V", "")]
		public unsafe HEDCUsbCom (global::Android.Content.Context context, global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnConnectionStateListener onConnectionStateListener, global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnBarcodeListener OnBarcodeListener, global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnImageListener OnImageListener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle here means the Java object already exists and is being given its
			// managed peer. Creating a second Java instance in that case would orphan the first,
			// so construction stops.
			if (Handle != IntPtr.Zero)
				return;
			
			// JNI constructor signature: four object parameters in the order context,
			// connection-state listener, barcode listener, image listener, returning void.
			const string __id = "(Landroid/content/Context;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnConnectionStateListener;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnBarcodeListener;Lhoneywell/hedc_usb_com/HEDCUsbCom$OnImageListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null argument is passed as IntPtr.Zero, which Java receives as null. A
				// non-null listener must derive from Java.Lang.Object, because the cast on these
				// lines throws InvalidCastException otherwise.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((onConnectionStateListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) onConnectionStateListener).Handle);
				__args [2] = new JniArgumentValue ((OnBarcodeListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) OnBarcodeListener).Handle);
				__args [3] = new JniArgumentValue ((OnImageListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) OnImageListener).Handle);
				// GetType() is passed rather than this class, so a managed subclass allocates its
				// own Java class and overrides get reached from Java.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor.
				// Any callback the constructor makes into managed code can then find this peer
				// instead of creating a new one.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Cached delegate for the BeepError callback. It is built once on first request and
		/// reused, and it is static so every instance shares it.
		/// </summary>
		static Delegate cb_BeepError;
#pragma warning disable 0169
		/// <summary>
		/// Named in BeepError's Register attribute. The runtime asks for this delegate when it
		/// binds the Java method of a managed subclass to managed code.
		/// </summary>
		static Delegate GetBeepErrorHandler ()
		{
			if (cb_BeepError == null)
				cb_BeepError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_BeepError);
			return cb_BeepError;
		}
		
		/// <summary>
		/// Entry point when Java calls BeepError on an object with a managed peer. native__this is
		/// borrowed from the caller, hence DoNotTransfer. The managed Short result becomes a new
		/// local reference that is returned to Java.
		/// </summary>
		static IntPtr n_BeepError (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle ( __this.BeepError ());
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='BeepError' and count(parameter)=0]"
		[Register ("BeepError", "()Ljava/lang/Short;", "GetBeepErrorHandler")]
		public virtual unsafe global::Java.Lang.Short BeepError ()
		{
			// The id is the Java method name followed by its JNI signature. This one returns a
			// java.lang.Short object, not a primitive, so an object-returning invoke is used and
			// the result is wrapped.
			const string __id = "BeepError.()Ljava/lang/Short;";
			
			// The null argument pointer means the method takes no parameters.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the Short result and passes ownership of the local reference to the wrapper. A
			// null Java result yields null here.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		/// <summary>
		/// Cached delegate for BeepSuccess callbacks. Its return type is short rather than IntPtr
		/// because the Java method returns a primitive.
		/// </summary>
		static Delegate cb_BeepSuccess;
#pragma warning disable 0169
		static Delegate GetBeepSuccessHandler ()
		{
			if (cb_BeepSuccess == null)
				cb_BeepSuccess = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_BeepSuccess);
			return cb_BeepSuccess;
		}
		
		/// <summary>
		/// A primitive short crosses JNI by value, so the managed result is returned as is, with no
		/// handle conversion.
		/// </summary>
		static short n_BeepSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BeepSuccess ();
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='BeepSuccess' and count(parameter)=0]"
		[Register ("BeepSuccess", "()S", "GetBeepSuccessHandler")]
		public virtual unsafe short BeepSuccess ()
		{
			const string __id = "BeepSuccess.()S";
			
			// Uses the Int16 invoke because the signature ends in S (primitive short). No wrapper
			// object is allocated, unlike BeepError.
			return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
		}
		
		/// <summary>
		/// Cached delegate for DisplayTERMID130 callbacks. Its (env, this) shape matches a void
		/// Java method with no parameters.
		/// </summary>
		static Delegate cb_DisplayTERMID130;
#pragma warning disable 0169
		static Delegate GetDisplayTERMID130Handler ()
		{
			if (cb_DisplayTERMID130 == null)
				cb_DisplayTERMID130 = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisplayTERMID130);
			return cb_DisplayTERMID130;
		}
		
		/// <summary>
		/// Forwards a Java call on a managed-backed object to the virtual DisplayTERMID130. There
		/// is no result to convert.
		/// </summary>
		static void n_DisplayTERMID130 (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayTERMID130 ();
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='DisplayTERMID130' and count(parameter)=0]"
		[Register ("DisplayTERMID130", "()V", "GetDisplayTERMID130Handler")]
		public virtual unsafe void DisplayTERMID130 ()
		{
			const string __id = "DisplayTERMID130.()V";
			
			// Calls the void Java method with no arguments. Any Java exception it throws surfaces
			// in managed code from this call.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
		
		/// <summary>
		/// Cached delegate for DisplayUsbDevicesList callbacks. It has the same shape as the
		/// DisplayTERMID130 one.
		/// </summary>
		static Delegate cb_DisplayUsbDevicesList;
#pragma warning disable 0169
		static Delegate GetDisplayUsbDevicesListHandler ()
		{
			if (cb_DisplayUsbDevicesList == null)
				cb_DisplayUsbDevicesList = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisplayUsbDevicesList);
			return cb_DisplayUsbDevicesList;
		}
		
		/// <summary>
		/// Looks up the managed peer for the Java caller and runs the override of
		/// DisplayUsbDevicesList.
		/// </summary>
		static void n_DisplayUsbDevicesList (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayUsbDevicesList ();
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='DisplayUsbDevicesList' and count(parameter)=0]"
		[Register ("DisplayUsbDevicesList", "()V", "GetDisplayUsbDevicesListHandler")]
		public virtual unsafe void DisplayUsbDevicesList ()
		{
			const string __id = "DisplayUsbDevicesList.()V";
			
			// Invokes the Java method on this object's handle with no parameters and ignores any
			// return.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
		
		/// <summary>
		/// Cached delegate for GetFirmwareVersion callbacks. Its type lists env, this, byte-array
		/// handle, buffer size and int-array handle, and it returns an object handle.
		/// </summary>
		static Delegate cb_GetFirmwareVersion_arrayBIarrayI;
#pragma warning disable 0169
		static Delegate GetGetFirmwareVersion_arrayBIarrayIHandler ()
		{
			if (cb_GetFirmwareVersion_arrayBIarrayI == null)
				cb_GetFirmwareVersion_arrayBIarrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_GetFirmwareVersion_arrayBIarrayI);
			return cb_GetFirmwareVersion_arrayBIarrayI;
		}
		
		/// <summary>
		/// Copies both Java arrays into new managed arrays, runs the managed override, then writes
		/// the managed arrays back into the Java ones. The copy-back is what makes the override's
		/// output visible to the Java caller: if it sets nBytesReturned[0] = 12 on a one-element
		/// array, the Java array holds 12 afterwards.
		/// </summary>
		static IntPtr n_GetFirmwareVersion_arrayBIarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_pOutputBuffer, int nSizeOfOutputBuffer, IntPtr native_nBytesReturned)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] pOutputBuffer = (byte[]) JNIEnv.GetArray (native_pOutputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int[] nBytesReturned = (int[]) JNIEnv.GetArray (native_nBytesReturned, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.GetFirmwareVersion (pOutputBuffer, nSizeOfOutputBuffer, nBytesReturned));
			// A null Java array yields a null managed array, and the copy-back is skipped for it.
			if (pOutputBuffer != null)
				JNIEnv.CopyArray (pOutputBuffer, native_pOutputBuffer);
			if (nBytesReturned != null)
				JNIEnv.CopyArray (nBytesReturned, native_nBytesReturned);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='GetFirmwareVersion' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[Register ("GetFirmwareVersion", "([BI[I)Ljava/lang/Short;", "GetGetFirmwareVersion_arrayBIarrayIHandler")]
		public virtual unsafe global::Java.Lang.Short GetFirmwareVersion (byte[] pOutputBuffer, int nSizeOfOutputBuffer, int[] nBytesReturned)
		{
			// The signature shows a byte array, an int and an int array, returning a
			// java.lang.Short object.
			const string __id = "GetFirmwareVersion.([BI[I)Ljava/lang/Short;";
			// Makes Java copies of the managed arrays, because Java code cannot write into managed
			// memory. These copies are the buffers the Java method fills.
			IntPtr native_pOutputBuffer = JNIEnv.NewArray (pOutputBuffer);
			IntPtr native_nBytesReturned = JNIEnv.NewArray (nBytesReturned);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_pOutputBuffer);
				// The size is passed through as given and is not checked against
				// pOutputBuffer.Length here. With a 32-byte array the caller would normally pass
				// 32.
				__args [1] = new JniArgumentValue (nSizeOfOutputBuffer);
				__args [2] = new JniArgumentValue (native_nBytesReturned);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The finally block copies whatever Java wrote back into the caller's arrays, even
				// when the call threw. For example, a 32-byte buffer and a one-element count array
				// receive the Java contents, and nBytesReturned[0] then holds the count Java
				// stored. The local references are then released so repeated calls do not exhaust
				// the local reference table.
				if (pOutputBuffer != null) {
					if (native_pOutputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pOutputBuffer, pOutputBuffer);
					JNIEnv.DeleteLocalRef (native_pOutputBuffer);
				}
				// The count array is handled the same way as the buffer. A null count array is
				// neither copied nor deleted.
				if (nBytesReturned != null) {
					if (native_nBytesReturned != IntPtr.Zero)
						JNIEnv.CopyArray (native_nBytesReturned, nBytesReturned);
					JNIEnv.DeleteLocalRef (native_nBytesReturned);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for GetImage callbacks, which take no parameters and return nothing.
		/// </summary>
		static Delegate cb_GetImage;
#pragma warning disable 0169
		static Delegate GetGetImageHandler ()
		{
			if (cb_GetImage == null)
				cb_GetImage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GetImage);
			return cb_GetImage;
		}
		
		/// <summary>
		/// Runs the managed GetImage override when Java invokes it on a managed-backed object.
		/// </summary>
		static void n_GetImage (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.GetImage ();
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='GetImage' and count(parameter)=0]"
		[Register ("GetImage", "()V", "GetGetImageHandler")]
		public virtual unsafe void GetImage ()
		{
			const string __id = "GetImage.()V";
			
			// Invokes the void Java method. Nothing is returned here, so any result must come to
			// the caller by some other route.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
		
		/// <summary>
		/// Cached delegate for GetLibraryVersion callbacks. Its type is the same as
		/// GetFirmwareVersion's.
		/// </summary>
		static Delegate cb_GetLibraryVersion_arrayBIarrayI;
#pragma warning disable 0169
		static Delegate GetGetLibraryVersion_arrayBIarrayIHandler ()
		{
			if (cb_GetLibraryVersion_arrayBIarrayI == null)
				cb_GetLibraryVersion_arrayBIarrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_GetLibraryVersion_arrayBIarrayI);
			return cb_GetLibraryVersion_arrayBIarrayI;
		}
		
		/// <summary>
		/// Same copy-in, call, copy-back sequence as the firmware callback, so the Java caller sees
		/// the bytes and count the override wrote.
		/// </summary>
		static IntPtr n_GetLibraryVersion_arrayBIarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_pOutputBuffer, int nSizeOfOutputBuffer, IntPtr native_nBytesReturned)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] pOutputBuffer = (byte[]) JNIEnv.GetArray (native_pOutputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int[] nBytesReturned = (int[]) JNIEnv.GetArray (native_nBytesReturned, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.GetLibraryVersion (pOutputBuffer, nSizeOfOutputBuffer, nBytesReturned));
			if (pOutputBuffer != null)
				JNIEnv.CopyArray (pOutputBuffer, native_pOutputBuffer);
			if (nBytesReturned != null)
				JNIEnv.CopyArray (nBytesReturned, native_nBytesReturned);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='GetLibraryVersion' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[Register ("GetLibraryVersion", "([BI[I)Ljava/lang/Short;", "GetGetLibraryVersion_arrayBIarrayIHandler")]
		public virtual unsafe global::Java.Lang.Short GetLibraryVersion (byte[] pOutputBuffer, int nSizeOfOutputBuffer, int[] nBytesReturned)
		{
			// Same byte-array, int, int-array signature returning a Short object as
			// GetFirmwareVersion.
			const string __id = "GetLibraryVersion.([BI[I)Ljava/lang/Short;";
			// Java-side copies of the caller's buffers. Their contents after the call are copied
			// back in the finally block.
			IntPtr native_pOutputBuffer = JNIEnv.NewArray (pOutputBuffer);
			IntPtr native_nBytesReturned = JNIEnv.NewArray (nBytesReturned);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_pOutputBuffer);
				__args [1] = new JniArgumentValue (nSizeOfOutputBuffer);
				__args [2] = new JniArgumentValue (native_nBytesReturned);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies the Java buffer's final contents into the caller's array, then frees the
				// local reference. A null array is skipped entirely.
				if (pOutputBuffer != null) {
					if (native_pOutputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pOutputBuffer, pOutputBuffer);
					JNIEnv.DeleteLocalRef (native_pOutputBuffer);
				}
				// The returned-byte count reaches the caller only through this copy-back.
				if (nBytesReturned != null) {
					if (native_nBytesReturned != IntPtr.Zero)
						JNIEnv.CopyArray (native_nBytesReturned, nBytesReturned);
					JNIEnv.DeleteLocalRef (native_nBytesReturned);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for GetModelName callbacks, built on first use.
		/// </summary>
		static Delegate cb_GetModelName_arrayBIarrayI;
#pragma warning disable 0169
		static Delegate GetGetModelName_arrayBIarrayIHandler ()
		{
			if (cb_GetModelName_arrayBIarrayI == null)
				cb_GetModelName_arrayBIarrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_GetModelName_arrayBIarrayI);
			return cb_GetModelName_arrayBIarrayI;
		}
		
		/// <summary>
		/// Copies the Java arrays into managed arrays for the override and writes them back
		/// afterwards, so output buffers work in both directions.
		/// </summary>
		static IntPtr n_GetModelName_arrayBIarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_pOutputBuffer, int nSizeOfOutputBuffer, IntPtr native_nBytesReturned)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] pOutputBuffer = (byte[]) JNIEnv.GetArray (native_pOutputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int[] nBytesReturned = (int[]) JNIEnv.GetArray (native_nBytesReturned, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.GetModelName (pOutputBuffer, nSizeOfOutputBuffer, nBytesReturned));
			if (pOutputBuffer != null)
				JNIEnv.CopyArray (pOutputBuffer, native_pOutputBuffer);
			if (nBytesReturned != null)
				JNIEnv.CopyArray (nBytesReturned, native_nBytesReturned);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='GetModelName' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[Register ("GetModelName", "([BI[I)Ljava/lang/Short;", "GetGetModelName_arrayBIarrayIHandler")]
		public virtual unsafe global::Java.Lang.Short GetModelName (byte[] pOutputBuffer, int nSizeOfOutputBuffer, int[] nBytesReturned)
		{
			// Same parameter layout as the other buffer queries: output buffer, its size, a
			// one-element count holder, then a Short object result.
			const string __id = "GetModelName.([BI[I)Ljava/lang/Short;";
			IntPtr native_pOutputBuffer = JNIEnv.NewArray (pOutputBuffer);
			// A null count array gives a zero handle, which Java receives as null.
			IntPtr native_nBytesReturned = JNIEnv.NewArray (nBytesReturned);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_pOutputBuffer);
				__args [1] = new JniArgumentValue (nSizeOfOutputBuffer);
				__args [2] = new JniArgumentValue (native_nBytesReturned);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The copy-back runs whether the call returned or threw, so the caller's buffer
				// mirrors the Java buffer afterwards.
				if (pOutputBuffer != null) {
					if (native_pOutputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pOutputBuffer, pOutputBuffer);
					JNIEnv.DeleteLocalRef (native_pOutputBuffer);
				}
				// Releasing the local reference here matters when these queries run in a loop on
				// one thread.
				if (nBytesReturned != null) {
					if (native_nBytesReturned != IntPtr.Zero)
						JNIEnv.CopyArray (native_nBytesReturned, nBytesReturned);
					JNIEnv.DeleteLocalRef (native_nBytesReturned);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for GetSerialNumber callbacks.
		/// </summary>
		static Delegate cb_GetSerialNumber_arrayBIarrayI;
#pragma warning disable 0169
		static Delegate GetGetSerialNumber_arrayBIarrayIHandler ()
		{
			if (cb_GetSerialNumber_arrayBIarrayI == null)
				cb_GetSerialNumber_arrayBIarrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_GetSerialNumber_arrayBIarrayI);
			return cb_GetSerialNumber_arrayBIarrayI;
		}
		
		/// <summary>
		/// Makes managed copies of the Java arrays, calls the override, then copies both arrays
		/// back so the Java caller receives the output.
		/// </summary>
		static IntPtr n_GetSerialNumber_arrayBIarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_pOutputBuffer, int nSizeOfOutputBuffer, IntPtr native_nBytesReturned)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] pOutputBuffer = (byte[]) JNIEnv.GetArray (native_pOutputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int[] nBytesReturned = (int[]) JNIEnv.GetArray (native_nBytesReturned, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.GetSerialNumber (pOutputBuffer, nSizeOfOutputBuffer, nBytesReturned));
			if (pOutputBuffer != null)
				JNIEnv.CopyArray (pOutputBuffer, native_pOutputBuffer);
			if (nBytesReturned != null)
				JNIEnv.CopyArray (nBytesReturned, native_nBytesReturned);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='GetSerialNumber' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[Register ("GetSerialNumber", "([BI[I)Ljava/lang/Short;", "GetGetSerialNumber_arrayBIarrayIHandler")]
		public virtual unsafe global::Java.Lang.Short GetSerialNumber (byte[] pOutputBuffer, int nSizeOfOutputBuffer, int[] nBytesReturned)
		{
			// Buffer-query signature identical to GetModelName's.
			const string __id = "GetSerialNumber.([BI[I)Ljava/lang/Short;";
			IntPtr native_pOutputBuffer = JNIEnv.NewArray (pOutputBuffer);
			// The Java arrays are new copies, so the caller's arrays change only through the
			// copy-back below.
			IntPtr native_nBytesReturned = JNIEnv.NewArray (nBytesReturned);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_pOutputBuffer);
				__args [1] = new JniArgumentValue (nSizeOfOutputBuffer);
				__args [2] = new JniArgumentValue (native_nBytesReturned);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies the output buffer back, skipping the copy if array creation gave a zero
				// handle. The local reference is freed whenever the managed array was non-null.
				if (pOutputBuffer != null) {
					if (native_pOutputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pOutputBuffer, pOutputBuffer);
					JNIEnv.DeleteLocalRef (native_pOutputBuffer);
				}
				// The count holder follows the same copy-back and release rule as the buffer.
				if (nBytesReturned != null) {
					if (native_nBytesReturned != IntPtr.Zero)
						JNIEnv.CopyArray (native_nBytesReturned, nBytesReturned);
					JNIEnv.DeleteLocalRef (native_nBytesReturned);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for SendMenuCommand callbacks. It takes three array handles, three ints
		/// and returns a primitive short.
		/// </summary>
		static Delegate cb_SendMenuCommand_arrayBIarrayBIarrayII;
#pragma warning disable 0169
		static Delegate GetSendMenuCommand_arrayBIarrayBIarrayIIHandler ()
		{
			if (cb_SendMenuCommand_arrayBIarrayBIarrayII == null)
				cb_SendMenuCommand_arrayBIarrayBIarrayII = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, int, IntPtr, int, short>) n_SendMenuCommand_arrayBIarrayBIarrayII);
			return cb_SendMenuCommand_arrayBIarrayBIarrayII;
		}
		
		/// <summary>
		/// All three arrays, including the input buffer, are copied to managed arrays before the
		/// override and back to Java afterwards. An override that modifies pInputBuffer therefore
		/// changes the Java caller's input array too.
		/// </summary>
		static short n_SendMenuCommand_arrayBIarrayBIarrayII (IntPtr jnienv, IntPtr native__this, IntPtr native_pInputBuffer, int nBytesInInputBuffer, IntPtr native_pOutputBuffer, int nSizeOfOutputBuffer, IntPtr native_nBytesReturned, int TimeOutMsec)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] pInputBuffer = (byte[]) JNIEnv.GetArray (native_pInputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			byte[] pOutputBuffer = (byte[]) JNIEnv.GetArray (native_pOutputBuffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int[] nBytesReturned = (int[]) JNIEnv.GetArray (native_nBytesReturned, JniHandleOwnership.DoNotTransfer, typeof (int));
			short __ret = __this.SendMenuCommand (pInputBuffer, nBytesInInputBuffer, pOutputBuffer, nSizeOfOutputBuffer, nBytesReturned, TimeOutMsec);
			if (pInputBuffer != null)
				JNIEnv.CopyArray (pInputBuffer, native_pInputBuffer);
			if (pOutputBuffer != null)
				JNIEnv.CopyArray (pOutputBuffer, native_pOutputBuffer);
			if (nBytesReturned != null)
				JNIEnv.CopyArray (nBytesReturned, native_nBytesReturned);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='SendMenuCommand' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='int'] and parameter[5][@type='int[]'] and parameter[6][@type='int']]"
		[Register ("SendMenuCommand", "([BI[BI[II)S", "GetSendMenuCommand_arrayBIarrayBIarrayIIHandler")]
		public virtual unsafe short SendMenuCommand (byte[] pInputBuffer, int nBytesInInputBuffer, byte[] pOutputBuffer, int nSizeOfOutputBuffer, int[] nBytesReturned, int TimeOutMsec)
		{
			// Signature: input bytes, their count, output buffer, its size, count holder and a
			// timeout int, returning primitive short.
			const string __id = "SendMenuCommand.([BI[BI[II)S";
			// Each of the three arrays gets its own Java copy. The two counts and the timeout go
			// across as plain ints, unchecked against the array lengths.
			IntPtr native_pInputBuffer = JNIEnv.NewArray (pInputBuffer);
			IntPtr native_pOutputBuffer = JNIEnv.NewArray (pOutputBuffer);
			IntPtr native_nBytesReturned = JNIEnv.NewArray (nBytesReturned);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_pInputBuffer);
				__args [1] = new JniArgumentValue (nBytesInInputBuffer);
				__args [2] = new JniArgumentValue (native_pOutputBuffer);
				__args [3] = new JniArgumentValue (nSizeOfOutputBuffer);
				__args [4] = new JniArgumentValue (native_nBytesReturned);
				// TimeOutMsec goes to Java unchanged, so the Java method alone decides its unit
				// and what zero or a negative value means.
				__args [5] = new JniArgumentValue (TimeOutMsec);
				// The primitive short result needs no wrapper, unlike the Short objects the buffer
				// queries return.
				return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, __args);
			} finally {
				// The input buffer is copied back as well, so any change Java makes to it shows in
				// the caller's array.
				if (pInputBuffer != null) {
					if (native_pInputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pInputBuffer, pInputBuffer);
					JNIEnv.DeleteLocalRef (native_pInputBuffer);
				}
				// The output buffer receives the Java buffer's contents, for example the first
				// nBytesReturned[0] bytes of a response.
				if (pOutputBuffer != null) {
					if (native_pOutputBuffer != IntPtr.Zero)
						JNIEnv.CopyArray (native_pOutputBuffer, pOutputBuffer);
					JNIEnv.DeleteLocalRef (native_pOutputBuffer);
				}
				// The count holder is copied back last, and every local reference is deleted so
				// none outlive the call.
				if (nBytesReturned != null) {
					if (native_nBytesReturned != IntPtr.Zero)
						JNIEnv.CopyArray (native_nBytesReturned, nBytesReturned);
					JNIEnv.DeleteLocalRef (native_nBytesReturned);
				}
			}
		}
		
		/// <summary>
		/// Cached delegate for SetTriggerMode callbacks. The Java byte parameter appears as sbyte.
		/// </summary>
		static Delegate cb_SetTriggerMode_B;
#pragma warning disable 0169
		static Delegate GetSetTriggerMode_BHandler ()
		{
			if (cb_SetTriggerMode_B == null)
				cb_SetTriggerMode_B = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, sbyte, short>) n_SetTriggerMode_B);
			return cb_SetTriggerMode_B;
		}
		
		/// <summary>
		/// The mode byte arrives by value and the short result returns by value, so no handle work
		/// is needed.
		/// </summary>
		static short n_SetTriggerMode_B (IntPtr jnienv, IntPtr native__this, sbyte mode)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetTriggerMode (mode);
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='SetTriggerMode' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("SetTriggerMode", "(B)S", "GetSetTriggerMode_BHandler")]
		public virtual unsafe short SetTriggerMode (sbyte mode)
		{
			const string __id = "SetTriggerMode.(B)S";
			
			// Java byte is signed, so mode covers -128 to 127. A value written as 200 must be
			// passed as (sbyte)200, which Java sees as -56.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (mode);
			return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, __args);
		}
		
		/// <summary>
		/// Cached delegate for StartReadingSession callbacks, which return an object handle.
		/// </summary>
		static Delegate cb_StartReadingSession;
#pragma warning disable 0169
		static Delegate GetStartReadingSessionHandler ()
		{
			if (cb_StartReadingSession == null)
				cb_StartReadingSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_StartReadingSession);
			return cb_StartReadingSession;
		}
		
		/// <summary>
		/// Converts the override's Short result into a local reference that Java takes as the
		/// return value.
		/// </summary>
		static IntPtr n_StartReadingSession (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle ( __this.StartReadingSession ());
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='StartReadingSession' and count(parameter)=0]"
		[Register ("StartReadingSession", "()Ljava/lang/Short;", "GetStartReadingSessionHandler")]
		public virtual unsafe global::Java.Lang.Short StartReadingSession ()
		{
			const string __id = "StartReadingSession.()Ljava/lang/Short;";
			
			// Returns a java.lang.Short object, so the result is wrapped and may be null.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		/// <summary>
		/// Cached delegate for StopReadingSession callbacks.
		/// </summary>
		static Delegate cb_StopReadingSession;
#pragma warning disable 0169
		static Delegate GetStopReadingSessionHandler ()
		{
			if (cb_StopReadingSession == null)
				cb_StopReadingSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_StopReadingSession);
			return cb_StopReadingSession;
		}
		
		/// <summary>
		/// Runs the managed StopReadingSession override and hands its Short result back to Java as
		/// a new local reference.
		/// </summary>
		static IntPtr n_StopReadingSession (IntPtr jnienv, IntPtr native__this)
		{
			global::Honeywell.Hedc_usb_com.HEDCUsbCom __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle ( __this.StopReadingSession ());
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom']/method[@name='StopReadingSession' and count(parameter)=0]"
		[Register ("StopReadingSession", "()Ljava/lang/Short;", "GetStopReadingSessionHandler")]
		public virtual unsafe global::Java.Lang.Short StopReadingSession ()
		{
			const string __id = "StopReadingSession.()Ljava/lang/Short;";
			
			// Invokes the Java method and wraps the returned Short. Ownership of the local
			// reference passes to the wrapper.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Short> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Java type honeywell.hedc_usb_com.HEDCUsbCom$ConnectionState
		
		// Metadata.xml XPath class reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ConnectionState']"
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$ConnectionState", DoNotGenerateAcw=true)]
		public sealed class ConnectionState : global::Java.Lang.Enum {
			
			// Metadata.xml XPath field reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ConnectionState']/field[@name='Connected']"
			[Register ("Connected")]
			public static global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState Connected {
				// Reads the Java enum constant on each access through a static field id; the value
				// is not cached in a managed field.
				get {
					const string __id = "Connected.Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;";
					
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ConnectionState']/field[@name='Disconnected']"
			[Register ("Disconnected")]
			public static global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState Disconnected {
				get {
					// Same static-field read as Connected, for the other constant.
					const string __id = "Disconnected.Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;";
					
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			/// <summary>
			/// This nested enum keeps its own member cache, keyed by its own JNI class name, so its
			/// ids never mix with the outer class's.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom$ConnectionState", typeof (ConnectionState));
			
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Internal, because enum values come only from Java; this constructor only wraps
			/// existing constants.
			/// </summary>
			internal ConnectionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ConnectionState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;", "")]
			public static unsafe global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;";
				// Converts the managed name to a Java string, which must be freed after the call.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Calls the static Java valueOf. A name matching no constant, such as
					// "connected" in the wrong case, makes Java throw, and that surfaces as a Java
					// exception here.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the Java string whether valueOf succeeded or threw.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ConnectionState']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;", "")]
			public static unsafe global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState[] Values ()
			{
				const string __id = "values.()[Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;";
				
				// Calls the static Java values method, which returns a Java array of every
				// constant.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Builds a managed array of wrappers from the Java array and releases the Java
				// reference, so changing the returned array does not affect the enum.
				return (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState));
			}
			
		}
		// Metadata.xml XPath interface reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnBarcodeListener']"
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnBarcodeListener", "", "Honeywell.Hedc_usb_com.HEDCUsbCom/IOnBarcodeListenerInvoker")]
		public interface IOnBarcodeListener : IJavaObject {
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnBarcodeListener']/method[@name='OnBarcodeData' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
			[Register ("OnBarcodeData", "([BI)V", "GetOnBarcodeData_arrayBIHandler:Honeywell.Hedc_usb_com.HEDCUsbCom/IOnBarcodeListenerInvoker, HEDC")]
			void OnBarcodeData (byte[] p0, int p1);
		}
		
		/// <summary>
		/// Wraps a Java object that implements the barcode listener, so managed code can call it
		/// through the interface.
		/// </summary>
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnBarcodeListener", DoNotGenerateAcw=true)]
		internal class IOnBarcodeListenerInvoker : global::Java.Lang.Object, IOnBarcodeListener {
			
			/// <summary>
			/// This cache is keyed by the interface name and is used by Validate as the type to
			/// test against.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom$OnBarcodeListener", typeof (IOnBarcodeListenerInvoker));
			
			/// <summary>
			/// Global reference to the wrapped object's concrete class. The OnBarcodeData method id
			/// is looked up against it, and Dispose releases it.
			/// </summary>
			IntPtr class_ref;
			
			/// <summary>
			/// Typed lookup that returns the interface. Declaring it new hides the base GetObject
			/// for callers using this type.
			/// </summary>
			public static new IOnBarcodeListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Honeywell.Hedc_usb_com.HEDCUsbCom.IOnBarcodeListener> (handle, transfer);
			}
			
			/// <summary>
			/// Runs before the base constructor takes the handle, so a Java object that does not
			/// implement the listener is rejected with an InvalidCastException naming both classes.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "honeywell.hedc_usb_com.HEDCUsbCom.OnBarcodeListener"));
				return handle;
			}
			
			/// <summary>
			/// Releases the class global reference once and zeroes the field so a second Dispose
			/// does not delete it again, then lets the base release the object reference.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Takes the object's class as a local reference, promotes it to a global one for the
			/// wrapper's lifetime, and deletes the local one at once.
			/// </summary>
			public IOnBarcodeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				var c = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (c);
				JNIEnv.DeleteLocalRef (c);
			}
			
			/// <summary>
			/// Handle of the interface class itself, used only by Validate's instance-of test.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			/// <summary>
			/// Returns the concrete class of the wrapped object rather than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Cached delegate used when Java calls OnBarcodeData on a managed listener.
			/// </summary>
			static Delegate cb_OnBarcodeData_arrayBI;
#pragma warning disable 0169
			static Delegate GetOnBarcodeData_arrayBIHandler ()
			{
				if (cb_OnBarcodeData_arrayBI == null)
					cb_OnBarcodeData_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnBarcodeData_arrayBI);
				return cb_OnBarcodeData_arrayBI;
			}
			
			/// <summary>
			/// Copies the barcode bytes into a managed array, calls the managed listener, then
			/// writes the array back. Changes the listener makes to p0 therefore reach the Java
			/// array.
			/// </summary>
			static void n_OnBarcodeData_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnBarcodeListener __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnBarcodeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.OnBarcodeData (p0, p1);
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Method id cached per invoker instance. It starts at zero and is fetched on the first
			/// call.
			/// </summary>
			IntPtr id_OnBarcodeData_arrayBI;
			/// <summary>
			/// Looks the method up on the concrete class, passes a Java copy of p0 with the int,
			/// then copies the Java array back. The local reference is freed only in the non-null
			/// branch, since a null p0 produces no Java array.
			/// </summary>
			public unsafe void OnBarcodeData (byte[] p0, int p1)
			{
				if (id_OnBarcodeData_arrayBI == IntPtr.Zero)
					id_OnBarcodeData_arrayBI = JNIEnv.GetMethodID (class_ref, "OnBarcodeData", "([BI)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_OnBarcodeData_arrayBI, __args);
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			
		}
		
		/// <summary>
		/// Carries one barcode callback to event subscribers.
		/// </summary>
		public class BarcodeEventArgs : global::System.EventArgs
		{
			public BarcodeEventArgs (byte[] p0, int p1)
			{
				// Keeps the array reference as given, without copying, so subscribers share the
				// same byte array the listener received.
				this.p0 = p0;
				this.p1 = p1;		}
		
			byte[] p0;
			public byte[] P0 {
				get { return p0; }
			}
		
			int p1;
			public int P1 {
				get { return p1; }
			}
		}
		
		/// <summary>
		/// Registers a Java class under its own name so Java can call a managed object that
		/// forwards barcode callbacks to an EventHandler.
		/// </summary>
		[global::Android.Runtime.Register ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnBarcodeListenerImplementor")]
		internal sealed class IOnBarcodeListenerImplementor : global::Java.Lang.Object, IOnBarcodeListener {
			
			/// <summary>
			/// The object passed as sender to every handler call. It is fixed at construction.
			/// </summary>
			object sender;
			
			/// <summary>
			/// Creates the Java instance with its no-argument constructor and has the wrapper take
			/// over the local reference. FinishCreateInstance then completes construction once the
			/// handle is attached.
			/// </summary>
			public IOnBarcodeListenerImplementor (object sender)
				:
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnBarcodeListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}
				
#pragma warning disable 0649
			/// <summary>
			/// Multicast handler list. With no subscribers it is null and callbacks are dropped.
			/// </summary>
			public EventHandler<global::Honeywell.Hedc_usb_com.HEDCUsbCom.BarcodeEventArgs> Handler;
#pragma warning restore 0649
			
			public void OnBarcodeData (byte[] p0, int p1)
			{
				// Copies the field into a local first, so a subscriber removed between the null
				// check and the call cannot cause a null invocation.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Honeywell.Hedc_usb_com.HEDCUsbCom.BarcodeEventArgs (p0, p1));
			}
			
			/// <summary>
			/// True once every subscriber has been removed and the forwarder no longer does
			/// anything.
			/// </summary>
			internal static bool __IsEmpty (Honeywell.Hedc_usb_com.HEDCUsbCom.IOnBarcodeListenerImplementor value)
			{
				return value.Handler == null;
			}
		}  
		
		// Metadata.xml XPath interface reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnConnectionStateListener']"
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnConnectionStateListener", "", "Honeywell.Hedc_usb_com.HEDCUsbCom/IOnConnectionStateListenerInvoker")]
		public interface IOnConnectionStateListener : IJavaObject {
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnConnectionStateListener']/method[@name='OnConnectionStateEvent' and count(parameter)=1 and parameter[1][@type='honeywell.hedc_usb_com.HEDCUsbCom.ConnectionState']]"
			[Register ("OnConnectionStateEvent", "(Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;)V", "GetOnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_Handler:Honeywell.Hedc_usb_com.HEDCUsbCom/IOnConnectionStateListenerInvoker, HEDC")]
			void OnConnectionStateEvent (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0);
		}
		
		/// <summary>
		/// Wraps a Java connection-state listener for managed callers. It follows the same
		/// validate, class-reference and dispose pattern as the barcode invoker.
		/// </summary>
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnConnectionStateListener", DoNotGenerateAcw=true)]
		internal class IOnConnectionStateListenerInvoker : global::Java.Lang.Object, IOnConnectionStateListener {
			
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom$OnConnectionStateListener", typeof (IOnConnectionStateListenerInvoker));
			
			/// <summary>
			/// Global reference to the listener's concrete class, created in the constructor and
			/// freed in Dispose.
			/// </summary>
			IntPtr class_ref;
			
			public static new IOnConnectionStateListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Honeywell.Hedc_usb_com.HEDCUsbCom.IOnConnectionStateListener> (handle, transfer);
			}
			
			/// <summary>
			/// Rejects a handle whose Java object does not implement the connection-state listener
			/// before any wrapper is built.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "honeywell.hedc_usb_com.HEDCUsbCom.OnConnectionStateListener"));
				return handle;
			}
			
			/// <summary>
			/// Zeroes class_ref after deleting it so repeated disposal is harmless.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference. The local reference from
			/// GetObjectClass is freed immediately.
			/// </summary>
			public IOnConnectionStateListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				var c = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (c);
				JNIEnv.DeleteLocalRef (c);
			}
			
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Cached delegate used when Java delivers a connection-state event to a managed
			/// listener.
			/// </summary>
			static Delegate cb_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_;
#pragma warning disable 0169
			static Delegate GetOnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_Handler ()
			{
				if (cb_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_ == null)
					cb_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_);
				return cb_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_;
			}
			
			/// <summary>
			/// Wraps the enum argument without taking ownership, since Java still owns it, and
			/// passes it to the managed listener. There is no array, so there is nothing to copy
			/// back.
			/// </summary>
			static void n_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnConnectionStateListener __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnConnectionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0 = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnConnectionStateEvent (p0);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Method id fetched on first use and kept for this invoker's lifetime.
			/// </summary>
			IntPtr id_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_;
			public unsafe void OnConnectionStateEvent (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0)
			{
				if (id_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_ == IntPtr.Zero)
					id_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_ = JNIEnv.GetMethodID (class_ref, "OnConnectionStateEvent", "(Lhoneywell/hedc_usb_com/HEDCUsbCom$ConnectionState;)V");
				JValue* __args = stackalloc JValue [1];
				// A null state is sent to Java as null. Otherwise the enum wrapper's handle is
				// passed.
				__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod (Handle, id_OnConnectionStateEvent_Lhoneywell_hedc_usb_com_HEDCUsbCom_ConnectionState_, __args);
			}
			
		}
		
		/// <summary>
		/// Carries one connection-state change to event subscribers.
		/// </summary>
		public class ConnectionStateEventArgs : global::System.EventArgs
		{
			public ConnectionStateEventArgs (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0)
			{
				this.p0 = p0;
			}
		
			global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0;
			public global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState  P0 {
				get { return p0; }
			}
		}
		
		/// <summary>
		/// Java-visible forwarder that turns connection-state callbacks into managed events.
		/// </summary>
		[global::Android.Runtime.Register ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnConnectionStateListenerImplementor")]
		internal sealed class IOnConnectionStateListenerImplementor : global::Java.Lang.Object, IOnConnectionStateListener {
			
			object sender;
			
			public IOnConnectionStateListenerImplementor (object sender)
				:
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnConnectionStateListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// Completes the Java construction after the base has attached the handle from
				// StartCreateInstance, and then records the sender.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}
				
#pragma warning disable 0649
			/// <summary>
			/// Subscribers for connection-state changes. Null means none are attached.
			/// </summary>
			public EventHandler<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionStateEventArgs> Handler;
#pragma warning restore 0649
			
			public void OnConnectionStateEvent (global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionState p0)
			{
				// Reads the handler once so the null check and the call see the same delegate.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Honeywell.Hedc_usb_com.HEDCUsbCom.ConnectionStateEventArgs (p0));
			}
			
			/// <summary>
			/// True once every subscriber has been removed.
			/// </summary>
			internal static bool __IsEmpty (Honeywell.Hedc_usb_com.HEDCUsbCom.IOnConnectionStateListenerImplementor value)
			{
				return value.Handler == null;
			}
		}  
		
		// Metadata.xml XPath interface reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnImageListener']"
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnImageListener", "", "Honeywell.Hedc_usb_com.HEDCUsbCom/IOnImageListenerInvoker")]
		public interface IOnImageListener : IJavaObject {
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/interface[@name='HEDCUsbCom.OnImageListener']/method[@name='OnImageData' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
			[Register ("OnImageData", "([BI)V", "GetOnImageData_arrayBIHandler:Honeywell.Hedc_usb_com.HEDCUsbCom/IOnImageListenerInvoker, HEDC")]
			void OnImageData (byte[] p0, int p1);
		}
		
		/// <summary>
		/// Wraps a Java image listener for managed callers, the same way the barcode invoker does.
		/// </summary>
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$OnImageListener", DoNotGenerateAcw=true)]
		internal class IOnImageListenerInvoker : global::Java.Lang.Object, IOnImageListener {
			
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom$OnImageListener", typeof (IOnImageListenerInvoker));
			
			/// <summary>
			/// Concrete-class global reference the OnImageData method id is resolved against.
			/// </summary>
			IntPtr class_ref;
			
			public static new IOnImageListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Honeywell.Hedc_usb_com.HEDCUsbCom.IOnImageListener> (handle, transfer);
			}
			
			/// <summary>
			/// Throws InvalidCastException naming the actual class when the handle does not
			/// implement the image listener.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "honeywell.hedc_usb_com.HEDCUsbCom.OnImageListener"));
				return handle;
			}
			
			/// <summary>
			/// Frees the class reference exactly once, then lets the base release the object.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Keeps a global reference to the object's class, because a local one would be invalid
			/// after this constructor returns.
			/// </summary>
			public IOnImageListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				var c = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (c);
				JNIEnv.DeleteLocalRef (c);
			}
			
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Cached delegate used when Java passes image data to a managed listener.
			/// </summary>
			static Delegate cb_OnImageData_arrayBI;
#pragma warning disable 0169
			static Delegate GetOnImageData_arrayBIHandler ()
			{
				if (cb_OnImageData_arrayBI == null)
					cb_OnImageData_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnImageData_arrayBI);
				return cb_OnImageData_arrayBI;
			}
			
			/// <summary>
			/// Copies the image bytes into a managed array for the listener, then writes any
			/// changes back to the Java array.
			/// </summary>
			static void n_OnImageData_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnImageListener __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.IOnImageListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.OnImageData (p0, p1);
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Per-instance cache of the OnImageData method id. Zero means it has not been looked
			/// up yet.
			/// </summary>
			IntPtr id_OnImageData_arrayBI;
			/// <summary>
			/// Sends a Java copy of the image bytes plus the int, then copies the Java array back
			/// so changes Java makes appear in p0. The local reference is freed only when p0 was
			/// non-null.
			/// </summary>
			public unsafe void OnImageData (byte[] p0, int p1)
			{
				if (id_OnImageData_arrayBI == IntPtr.Zero)
					id_OnImageData_arrayBI = JNIEnv.GetMethodID (class_ref, "OnImageData", "([BI)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_OnImageData_arrayBI, __args);
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			
		}
		
		/// <summary>
		/// Carries one image callback to event subscribers.
		/// </summary>
		public class ImageEventArgs : global::System.EventArgs
		{
			public ImageEventArgs (byte[] p0, int p1)
			{
				// Stores the array by reference, so a large image is not duplicated when the event
				// args are created.
				this.p0 = p0;
				this.p1 = p1;		}
		
			byte[] p0;
			public byte[] P0 {
				get { return p0; }
			}
		
			int p1;
			public int P1 {
				get { return p1; }
			}
		}
		
		/// <summary>
		/// Java-visible forwarder that turns image callbacks into managed events.
		/// </summary>
		[global::Android.Runtime.Register ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnImageListenerImplementor")]
		internal sealed class IOnImageListenerImplementor : global::Java.Lang.Object, IOnImageListener {
			
			object sender;
			
			/// <summary>
			/// Creates the Java half of the forwarder with its no-argument constructor before
			/// recording the sender.
			/// </summary>
			public IOnImageListenerImplementor (object sender)
				:
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/honeywell/hedc_usb_com/HEDCUsbCom_OnImageListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}
				
#pragma warning disable 0649
			/// <summary>
			/// Subscribers for image data. Null means callbacks are ignored.
			/// </summary>
			public EventHandler<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ImageEventArgs> Handler;
#pragma warning restore 0649
			
			public void OnImageData (byte[] p0, int p1)
			{
				// Local copy guards against the handler becoming null between the check and the
				// call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Honeywell.Hedc_usb_com.HEDCUsbCom.ImageEventArgs (p0, p1));
			}
			
			/// <summary>
			/// True when no image subscribers remain.
			/// </summary>
			internal static bool __IsEmpty (Honeywell.Hedc_usb_com.HEDCUsbCom.IOnImageListenerImplementor value)
			{
				return value.Handler == null;
			}
		}  
		
		// Metadata.xml XPath class reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ReadThread']"
		[Register ("honeywell/hedc_usb_com/HEDCUsbCom$ReadThread", DoNotGenerateAcw=true)]
		public class ReadThread : global::Java.Lang.Object, global::Java.Lang.IRunnable {
			
			/// <summary>
			/// Member cache keyed by the nested class's own JNI name.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("honeywell/hedc_usb_com/HEDCUsbCom$ReadThread", typeof (ReadThread));
			
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Wraps an existing Java object. A managed subclass must chain to this constructor.
			/// </summary>
			protected ReadThread (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			/// <summary>
			/// Cached delegate that lets Java's run reach a managed override.
			/// </summary>
			static Delegate cb_run;
#pragma warning disable 0169
			static Delegate GetRunHandler ()
			{
				if (cb_run == null)
					cb_run = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Run);
				return cb_run;
			}
			
			/// <summary>
			/// Runs when Java calls run on an object with a managed peer, for example when a Java
			/// thread executes it.
			/// </summary>
			static void n_Run (IntPtr jnienv, IntPtr native__this)
			{
				global::Honeywell.Hedc_usb_com.HEDCUsbCom.ReadThread __this = global::Java.Lang.Object.GetObject<global::Honeywell.Hedc_usb_com.HEDCUsbCom.ReadThread> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Run ();
			}
#pragma warning restore 0169
			
			// Metadata.xml XPath method reference: path="/api/package[@name='honeywell.hedc_usb_com']/class[@name='HEDCUsbCom$ReadThread']/method[@name='run' and count(parameter)=0]"
			[Register ("run", "()V", "GetRunHandler")]
			public virtual unsafe void Run ()
			{
				const string __id = "run.()V";
				
				// Invokes Java's run on the calling thread. It does not start a new thread itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}
			
		}
	}
}
