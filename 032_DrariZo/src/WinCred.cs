/*
 * Stores and retrieves named string values as generic Windows credentials through P/Invoke into
 * Advapi32. Writing packs the string as a UTF-16 blob in a CREDENTIAL structure. Reading marshals
 * the native structure back, converts the blob to a string and releases the native buffer with
 * CredFree. UserCredName builds entry names per Windows user.
 */
using System;
using System.Runtime.InteropServices;

namespace DrariZo
{
    public class WinCred : IWinCred
    {
        enum CredentialType
        {
            CRED_TYPE_GENERIC = 1,
            CRED_TYPE_DOMAIN_PASSWORD = 2,
            CRED_TYPE_DOMAIN_CERTIFICATE = 3,
        }
        enum PersistenceType
        {
            CRED_PERSIST_SESSION = 1,
            CRED_PERSIST_LOCAL_MACHINE = 2,
            CRED_PERSIST_ENTERPRISE = 3,
        }
        
        [DllImport("Advapi32.dll",EntryPoint = "CredWriteW",CharSet=CharSet.Unicode)]
        private static extern bool CredWrite([In] ref CREDENTIAL userCredential, [In] UInt32 flags);

        [DllImport("Advapi32.dll", EntryPoint = "CredReadW", CharSet = CharSet.Unicode)]
        private static extern bool CredRead(string target, CredentialType type, int reservedFlag, out IntPtr credentialPtr);

        [DllImport("Advapi32.dll", EntryPoint = "CredFree", CharSet = CharSet.Unicode)]
        private static extern void CredFree([In] IntPtr credentialPtr);

        [DllImport("Advapi32.dll", EntryPoint = "CredDeleteW", CharSet = CharSet.Unicode)]
        private static extern bool CredDelete(string target, CredentialType type, int flags);
        /// <summary>
        /// Only generic-type credentials are deleted, and the native result is returned unchanged.
        /// </summary>
        public bool CredDelete(string name)
        {
            return CredDelete(name, CredentialType.CRED_TYPE_GENERIC, 0);
        }

        /// <summary>
        /// Read from a win32 credential
        /// </summary>
        /// <param name="credentialPtr">pointer to the credential structure</param>
        /// <returns>decrypted blob attached to credential as string</returns>
        private string ReadValueFromCredentialStructure(IntPtr credentialPtr)
        {
            string strValue = string.Empty;
            CREDENTIAL returnedCredentials = (CREDENTIAL)Marshal.PtrToStructure(credentialPtr, typeof(CREDENTIAL));
            if (returnedCredentials.CredentialBlobSize > 0)
            {
                // CredentialBlobSize counts bytes, so halving it gives UTF-16 characters: a
                // 10-byte blob yields 5 characters. An empty blob leaves the empty string.
                strValue = Marshal.PtrToStringUni(returnedCredentials.CredentialBlob, returnedCredentials.CredentialBlobSize / 2);
            }
            return strValue;
        }
        public string CredRead(string name)
        {
            string strRet = string.Empty;
            IntPtr credentialPtr;
            // A failed read and a stored empty value both come back as an empty string.
            if (CredRead(name, CredentialType.CRED_TYPE_GENERIC, 0, out credentialPtr))
            {
                try
                {
                    strRet = ReadValueFromCredentialStructure(credentialPtr);
                }
                catch
                {
                    strRet = string.Empty;
                }
                finally
                {
                    // This sits in finally so the native buffer is released even when marshalling
                    // throws.
                    CredFree(credentialPtr);
                }
            }
            return strRet;
        }

        public bool CredWrite(string name, string value)
        {
            // An empty value is allowed and is written as a zero-byte blob.
            if (String.IsNullOrEmpty(name) || value == null) return false;
            // The unmanaged copy is needed only for the native call and is released right after it
            // returns.
            IntPtr credBlob = Marshal.StringToHGlobalUni(value);
            // LOCAL_MACHINE persistence keeps the entry across logon sessions on this computer.
            CREDENTIAL cred = new CREDENTIAL
            {
                TargetName = name,
                UserName = null,
                CredentialBlob = credBlob,
                // *2 because string is utf16 == 2 bytes per char
                CredentialBlobSize = value.Length * 2,
                Comment = null,
                Type = (int)CredentialType.CRED_TYPE_GENERIC,
                Persist = (int)PersistenceType.CRED_PERSIST_LOCAL_MACHINE
            };
            bool bRet = WinCred.CredWrite(ref cred, 0);
            Marshal.FreeHGlobal(credBlob);
            return bRet;
        }
        public string UserCredName(string company, string product, string feature, string version)
        {
            // With company A, product B, feature C, version 1 and Windows user user1, the result
            // is A_B_C_user1_1. Including the user name keeps entries separate per account.
            return company + "_" + product + "_" + feature + "_" + System.Environment.UserName + "_" + version;
        }
        /// <summary>
        /// Field order mirrors the native credential structure, and reordering the fields breaks
        /// marshalling in both directions.
        /// </summary>
        struct CREDENTIAL
        {
            public int Flags;
            public int Type;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string TargetName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string Comment;
            public long LastWritten;
            public int CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string TargetAlias;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserName;
        }
    }
}
