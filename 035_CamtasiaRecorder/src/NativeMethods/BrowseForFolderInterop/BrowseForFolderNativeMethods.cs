/*
 * Shows the native folder picker and returns the chosen folder as a string. The native side writes
 * the path as UTF-8 into a 1024-byte buffer, and the text up to the first zero byte is decoded.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CamtasiaRecorder.NativeMethods.BrowseForFolderInterop
{
    internal static class BrowseForFolderNativeMethods
    {
        // Matches BrowseForFolder::BrowseForFolder's success return value.
        private const int BrowseSucceeded = 1;

        private const int BufferSize = 1024;

        [DllImport("TSCCamCommon.dll", CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        private static extern int BrowseForFolder_BrowseForFolder(
            IntPtr hwnd,
            [MarshalAs(UnmanagedType.LPUTF8Str)] string startFolder,
            byte[] buffer,
            int bufferSize);

        internal static string BrowseForFolder(IntPtr owner, string startFolder)
        {
            var buffer = new byte[BufferSize];

            // The native side returns 0 on failure or user cancel.
            int result = BrowseForFolder_BrowseForFolder(owner, startFolder ?? string.Empty, buffer, buffer.Length);
            // Every result other than 1 gives an empty string, so callers cannot tell a cancel
            // from a failure.
            if (result != BrowseSucceeded)
            {
                return string.Empty;
            }

            // For a buffer holding "C:\a" followed by a zero byte, IndexOf returns 4 and only
            // those four bytes are decoded. If no zero byte is found, the whole buffer is used.
            int length = Array.IndexOf(buffer, (byte)0);
            if (length < 0)
            {
                length = buffer.Length;
            }

            return Encoding.UTF8.GetString(buffer, 0, length);
        }
    }
}
