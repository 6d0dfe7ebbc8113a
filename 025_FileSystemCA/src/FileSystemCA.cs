/*
 * Copies one value from an INI file into a Windows Installer property, using a small reader over
 * the Win32 profile API. The custom action takes the file, section and key names and the target
 * property name from four session properties, then calls IniReader.Value. That method wraps
 * GetPrivateProfileStringW in a loop that doubles its buffer until the result fits. Any exception
 * during the lookup is logged and makes the action return Failure.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;

namespace FileSystemCA
{
    public class CustomActions
    {
        /// <summary>
        /// SOLVOFEN_INIFILESEARCH_PROPERTYTOSET must be set before this runs, because its value is
        /// the name of the property that receives the INI value.
        /// </summary>
        [CustomAction]
        public static ActionResult SOLVOFEN_SetPropertyFromIniFile(Session session)
        {
            ActionResult nRet = ActionResult.Success;

            string strPropertyToSet = session["SOLVOFEN_INIFILESEARCH_PROPERTYTOSET"];

            session.Log("Begin SOLVOFEN_SetPropertyFromIniFile");
            session.Log("Looking for the key {2} in section {1} of the file {0}"
                , session["SOLVOFEN_INIFILESEARCH_FILENAME"]
                , session["SOLVOFEN_INIFILESEARCH_SECTIONNAME"]
                , session["SOLVOFEN_INIFILESEARCH_KEYNAME"]
                );
            try
            {
                session[strPropertyToSet] = IniReader.Value(
                    session["SOLVOFEN_INIFILESEARCH_FILENAME"]
                    , session["SOLVOFEN_INIFILESEARCH_SECTIONNAME"]
                    , session["SOLVOFEN_INIFILESEARCH_KEYNAME"]
                    );
                session.Log("Property: [{0}] = \"{1}\"", strPropertyToSet, session[strPropertyToSet]);
            }
            catch(Exception err)
            {
                // The error is not rethrown, so its message appears only in the installer log.
                nRet = ActionResult.Failure;
                session.Log("Exception: {0}", err.Message);
            }
            session.Log("End SOLVOFEN_SetPropertyFromIniFile");
            return nRet;
        }

    }
    public sealed class IniReader
    {
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] char[] lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// The search starts with a 256-char buffer. Passing a null section or key asks the API for
        /// a list of section or key names instead of a single value.
        /// </summary>
        static string GetPrivateProfileString(string fileName, string sectionName, string keyName)
        {
            char[] returnedString = new char[256];
            int i;
            for (;;) {
                i = GetPrivateProfileString(sectionName, keyName, null, returnedString, returnedString.Length, fileName);
                // A zero count is passed to ThrowExceptionForHR using the last Win32 error code.
                if (i == 0) {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
                if (sectionName != null && keyName != null) {
                    // For a single value the API signals truncation by returning the buffer size
                    // minus one, for example 255 with the first 256-char buffer, which triggers a
                    // retry with 512 chars.
                    if (i == returnedString.Length - 1) {
                        returnedString = new char[returnedString.Length * 2];
                        continue;
                    }
                    return new string(returnedString, 0, i);
                }
                // Name lists are cut off at size minus two, 254 on the first pass, since every
                // name ends in a null and the list ends in one more null.
                if (i == returnedString.Length - 2) {
                    returnedString = new char[returnedString.Length * 2];
                    continue;
                }
                break;
            }
            // Dropping the last char removes the null after the final name, so splitting does not
            // produce an empty last entry.
            return new string(returnedString, 0, i - 1);
        }
        public static string[] SectionNames(string fileName)
        {
            // new char[1] holds a single '\0', so the list is split on its null separators.
            return GetPrivateProfileString(fileName, null, null).Split(new char[1]);
        }

        public static string[] KeyNames(string fileName, string sectionName)
        {
            return GetPrivateProfileString(fileName, sectionName, null).Split(new char[1]);
        }

        public static string Value(string fileName, string sectionName, string keyName)
        {
            return GetPrivateProfileString(fileName, sectionName, keyName);
        }
    

    }
}
