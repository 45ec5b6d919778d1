// Stand-in for Mono.Android's Android.Runtime and Java.Interop (the JNI layer that Cydevik.Sled and
// Honeywell.Hedcusbcom, the generated Java bindings, call). There is no Java VM here: every class and method lookup finds
// nothing and every call returns the default value, so the bindings behave as "no device".
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class IntDefinitionAttribute : Attribute
    {
        public IntDefinitionAttribute(string constantMember) { ConstantMember = constantMember; }
        public string ConstantMember { get; }
        public string JniField { get; set; }
    }

    public struct JValue
    {
        readonly long value;
        public JValue(bool value) { this.value = value ? 1 : 0; }
        public JValue(int value) { this.value = value; }
        public JValue(IntPtr value) { this.value = (long)value; }
        public JValue(IJavaObject value) { this.value = (long)(value?.Handle ?? IntPtr.Zero); }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged; Xamarin.Android wraps it so that managed exceptions are
        /// caught at the JNI boundary.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing here; Xamarin.Android copies resource ids into the Resource classes of
        /// referenced libraries.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    /// <summary>No Java VM: lookups give IntPtr.Zero, calls give default values, arrays and strings stay null.</summary>
    public static unsafe class JNIEnv
    {
        /// <summary>
        /// Returns the cached handle as passed, so a cache that is still zero stays IntPtr.Zero;
        /// Xamarin.Android looks the class up, caches it and throws if the class is absent.
        /// </summary>
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle) => cachedJniClassHandle;
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
        /// <summary>
        /// Always true, whatever the handles, where JNI checks the object's class.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => true;
        public static string GetClassNameFromInstance(IntPtr jobject) => null;
        /// <summary>
        /// Gives back the same pointer instead of creating a new global reference.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => 0;
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => false;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) { }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { }
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => 0;
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => 0;
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => false;
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => false;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) { }
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { }
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;
        public static IntPtr NewString(string text) => IntPtr.Zero;
        public static IntPtr NewArray(byte[] array) => IntPtr.Zero;
        public static IntPtr NewArray(int[] array) => IntPtr.Zero;
        public static void CopyArray(IntPtr src, byte[] dest) { }
        public static void CopyArray(byte[] src, IntPtr dest) { }
        public static void CopyArray(IntPtr src, int[] dest) { }
        public static void CopyArray(int[] src, IntPtr dest) { }
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
        public static IntPtr ToLocalJniHandle(IJavaObject value) => IntPtr.Zero;
    }

    public static class TypeManager
    {
        /// <summary>
        /// Ignores both arrays, so no Java package is mapped to managed types.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
                if (m.StartsWith(javaType + ":", StringComparison.Ordinal))
                    return m.Substring(javaType.Length + 1);
            return null;
        }
    }

    public class JavaSet<T> : HashSet<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }
}

namespace Java.Interop
{
    using Android.Runtime;

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        readonly long value;
        public JniArgumentValue(IntPtr value) { this.value = (long)value; }
        public JniArgumentValue(int value) { this.value = value; }
        public JniArgumentValue(sbyte value) { this.value = value; }
    }

    public sealed class JniType
    {
        public JniObjectReference PeerReference { get; }
    }

    /// <summary>Member access of a bound Java class; with no Java class every call gives the default value.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) { ManagedPeerType = managedPeerType; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; } = new JniType();
        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();
        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();
        public JniInstanceFields InstanceFields { get; } = new JniInstanceFields();
        public JniStaticFields StaticFields { get; } = new JniStaticFields();

        public sealed unsafe class JniInstanceMethods
        {
            /// <summary>
            /// Creates no Java object: the returned reference holds IntPtr.Zero.
            /// </summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
            public void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters) { }
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { }
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) => default;
            public short InvokeVirtualInt16Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters) => 0;
        }

        public sealed unsafe class JniStaticMethods
        {
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
        }

        public sealed class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaObject self) => default;
            public void SetValue(string encodedMember, IJavaObject self, JniObjectReference value) { }
        }

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember) => default;
        }
    }
}
