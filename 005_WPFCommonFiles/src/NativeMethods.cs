/*
 * Native interop types: startup input and output records, plus a status code enum whose member
 * positions give their numeric values.
 */
using System;

namespace WPFCommonFiles
{
    public static partial class NativeMethods
    {
        /// <summary>
        /// Struct fields are laid out in declared order by default, so reordering them changes the
        /// layout that any native call would see.
        /// </summary>
        internal struct StartupInput
        {
            public int GdiplusVersion;
            public IntPtr DebugEventCallback;
            public bool SuppressBackgroundThread;
            public bool SuppressExternalCodecs;
        }

        internal struct StartupOutput
        {
            public IntPtr hook;
            public IntPtr unhook;
        }

        // IT IS IMPORTANT THAT THIS IS ZERO BASED, AS IT IS POSSIBLE ALREADY RELYING ON THIS BEING ZERO
        internal enum Status
        {
            /// <summary>
            /// No values are assigned, so each member's value is its position: Ok is 0,
            /// FileNotFound is 10 and ProfileNotFound is 21. Inserting a member renumbers every
            /// member after it.
            /// </summary>
            Ok,

            GenericError,

            InvalidParameter,

            OutOfMemory,

            ObjectBusy,

            InsufficientBuffer,

            NotImplemented,

            Win32Error,

            WrongState,

            Aborted,

            FileNotFound,

            ValueOverflow,

            AccessDenied,

            UnknownImageFormat,

            FontFamilyNotFound,

            FontStyleNotFound,

            NotTrueTypeFont,

            UnsupportedGdiplusVersion,

            GdiplusNotInitialized,

            PropertyNotFound,

            PropertyNotSupported,

            ProfileNotFound
        }
    }
}
