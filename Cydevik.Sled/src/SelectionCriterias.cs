/*
 * Declares managed wrappers for existing Java classes in the sled library: SelectionCriterias,
 * with its nested Criteria and Result classes and two Java enums, plus the IBCResumeListener
 * interface. DoNotGenerateAcw keeps Android from generating Java callable wrappers, because the
 * Java types already exist.
 */
using System;
using Android.Runtime;

namespace Cydevik.Sled
{
    /// <summary>
    /// The Java class co.kr.cydevik.sled.SelectionCriterias (tag selection for RF_SetSelection and
    /// RF_GetSelection), with the nested types named in __TypeRegistrations.
    /// </summary>
    [Register ("co/kr/cydevik/sled/SelectionCriterias", DoNotGenerateAcw=true)]
    public class SelectionCriterias : Java.Lang.Object
    {
        /// <summary>
        /// The runtime uses this constructor to wrap a Java instance it already holds; the transfer
        /// value tells it who owns the reference.
        /// </summary>
        protected SelectionCriterias (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        [Register ("co/kr/cydevik/sled/SelectionCriterias$Criteria", DoNotGenerateAcw=true)]
        public class Criteria : Java.Lang.Object
        {
            protected Criteria (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        }

        [Register ("co/kr/cydevik/sled/SelectionCriterias$Result", DoNotGenerateAcw=true)]
        public class Result : Java.Lang.Object
        {
            protected Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        }

        [Register ("co/kr/cydevik/sled/SelectionCriterias$SCActionType", DoNotGenerateAcw=true)]
        public sealed class SCActionType : Java.Lang.Enum
        {
            /// <summary>
            /// The constructors of the Java enums are internal, so only the binding creates their
            /// wrappers from Java references.
            /// </summary>
            internal SCActionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        }

        [Register ("co/kr/cydevik/sled/SelectionCriterias$SCMemType", DoNotGenerateAcw=true)]
        public sealed class SCMemType : Java.Lang.Enum
        {
            internal SCMemType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        }
    }

    /// <summary>The Java listener co.kr.cydevik.sled.BCResumeListener taken by BC_ResumeBarcode.</summary>
    [Register ("co/kr/cydevik/sled/BCResumeListener", "", "")]
    public interface IBCResumeListener : IJavaObject, IDisposable
    {
    }
}
