/*
 * Mirrors the native window record with two pointer-sized handles, then fixed 512-byte title and
 * 1024-byte path byte arrays stored inline, packed to 4 bytes. Field order and sizes must match
 * the native layout. Title and ProcessPath decode those bytes as UTF-8 on every access.
 */
using System;
using System.Runtime.InteropServices;
using WPFSharedFiles.Helpers;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// native struct for managed interop to Cpp Window Enumeration.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct NativeWindowInformation
    {
        internal const int TitleSize = 512;
        internal const int ProcessPathSize = 1024;

        public nint NativeHandle;

        public nint WindowHandle;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = TitleSize)]
        private byte[] _title;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = ProcessPathSize)]
        private byte[] _processPath;

        public string Title => StringHelper.DecodeUtf8(_title);

        public string ProcessPath => StringHelper.DecodeUtf8(_processPath);
    }
}
