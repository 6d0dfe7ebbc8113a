/*
 * Tells whether any of three versioned install-root keys exists under HKEY_LOCAL_MACHINE in the
 * 64-bit registry view, stopping at the first one found.
 */
using Microsoft.Win32;
using NeverTranslateNS;
using System.Linq;

namespace CamtasiaInstallerUI
{
    public static class PowerPointUtil
    {
        public static bool Is64BitPPTInstalled()
        {
            bool result = false;
            var paths = new[] { NeverTranslateClass.NeverTranslate("14.0"), NeverTranslateClass.NeverTranslate("15.0"), NeverTranslateClass.NeverTranslate("16.0") }
                .Select(v => string.Format(NeverTranslateClass.NeverTranslate(@"SOFTWARE\Microsoft\Office\{0}\PowerPoint\InstallRoot"), v));
            foreach (var path64 in paths)
            {
                // OpenSubKey returns null for a missing key, so only an existing key makes the
                // result true; the using block disposes each opened key.
                using (var installPath = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(path64))
                {
                    if (installPath != null)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
