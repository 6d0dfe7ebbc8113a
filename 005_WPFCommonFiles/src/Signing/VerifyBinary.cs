/*
 * Checks a file's Authenticode signature through the Windows WinVerifyTrust API and, only when it
 * is trusted, returns the signer's certificate. The public method calls IsSignatureTrusted first
 * and reads the certificate only after that check passes. IsSignatureTrusted builds the native
 * file-info and trust-data structures in unmanaged memory and calls the API twice: once to verify
 * and once to close the state. Its finally block then releases that memory, whatever the outcome
 * of the verify call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace WPFCommonFiles.Signing
{
    public class VerifyBinary : IVerifyBinary
    {
        /// <summary>
        /// CharSet.Unicode marshals the file path inside WINTRUST_FILE_INFO as a wide string, which
        /// is the form the API expects.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [In] ref Guid actionId, ref WINTRUST_DATA data);
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_WHOLECHAIN = 1;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_VERIFY = 1;
        private const uint WTD_STATEACTION_CLOSE = 2;

        /// <summary>
        /// The fields follow the native structure's order, and Sequential layout keeps that order
        /// when the struct is marshaled. The API reads cbStruct to know which size of structure the
        /// caller passed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// The fields mirror the native trust-data structure in order. pFile stands in for the
        /// native union, and its meaning is chosen by dwUnionChoice.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// Returns the signer certificate of the file once WinVerifyTrust has verified the file's
        /// Authenticode signature and the signer's chain, revocation included; returns null when that
        /// fails (an absent, untrusted or revoked signature, or a missing file) and on a CryptographicException.
        /// </summary>
        public X509Certificate2 GetVerifiedSigner(string path)
        {
            try
            {
                if (!IsSignatureTrusted(path))
                {
                    return null;
                }
                // This line is reached only after the trust check passes. The certificate read
                // from the signed file is wrapped in an X509Certificate2 for the caller.
                return new X509Certificate2(X509Certificate.CreateFromSignedFile(path));
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }

        private static bool IsSignatureTrusted(string path)
        {
            // Only the size and the path are set. The handle and subject pointers stay zero, so
            // the API opens the file by its path.
            var fileInfo = new WINTRUST_FILE_INFO { cbStruct = (uint)Marshal.SizeOf<WINTRUST_FILE_INFO>(), pcwszFilePath = path };
            var fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf<WINTRUST_FILE_INFO>());
            // The memory comes fresh from AllocHGlobal, so there is no old structure to free, and
            // false is passed for fDeleteOld.
            Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
            // Sets no UI, a revocation check over the whole certificate chain, a file as the
            // subject, and a verify action.
            var data = new WINTRUST_DATA
            {
                cbStruct = (uint)Marshal.SizeOf<WINTRUST_DATA>(),
                dwUIChoice = WTD_UI_NONE,
                fdwRevocationChecks = WTD_REVOKE_WHOLECHAIN,
                dwUnionChoice = WTD_CHOICE_FILE,
                pFile = fileInfoPtr,
                dwStateAction = WTD_STATEACTION_VERIFY
            };
            var actionId = WINTRUST_ACTION_GENERIC_VERIFY_V2;
            try
            {
                // WinVerifyTrust returns 0 only when the signature verifies and the chain is
                // trusted. Any other status, including one for an unsigned or missing file, makes
                // this method return false.
                return WinVerifyTrust(IntPtr.Zero, ref actionId, ref data) == 0;
            }
            finally
            {
                // The verify call keeps state data that only a close call releases.
                data.dwStateAction = WTD_STATEACTION_CLOSE;
                WinVerifyTrust(IntPtr.Zero, ref actionId, ref data);
                // DestroyStructure frees the unmanaged path string that StructureToPtr allocated.
                // It must run before FreeHGlobal, because it reads the pointer from that memory.
                Marshal.DestroyStructure<WINTRUST_FILE_INFO>(fileInfoPtr);
                Marshal.FreeHGlobal(fileInfoPtr);
            }
        }
    }
}
