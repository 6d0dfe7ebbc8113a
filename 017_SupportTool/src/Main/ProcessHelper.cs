/*
 * Helpers for keeping a single instance of this tool, starting the product from its install path
 * in HKLM, and closing product windows by asking them to close. Which product is meant comes from
 * Properties.Product.Default.ProductName, compared in lower case against two known names. Any
 * other name makes OpenProduct do nothing and CloseProduct return false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using ObsaDex.Win32;

namespace SupportTool.Main
{
    public static class ProcessHelper
    {
        private const string _camtasiaProcessName = "CamtasiaStudio";
        private const string _snagitEditorProcessName = "SnagitEditor";
        private const string _snagitCaptureProcessName = "SnagitCapture";

        public static void RestrictToSingleInstance()
        {
            // Matches processes named like the entry assembly's file, this one included, so more
            // than one means another instance is running.
            Process[] otherInstances = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location));
        
            if (otherInstances.Length > 1)
            {
                Process currentProcess = Process.GetCurrentProcess();
            
                // Send the other instance to the front.
                BringProcessToFront(otherInstances.FirstOrDefault(process => process?.Id != currentProcess.Id));

                // Kill the current process.
                currentProcess.Kill();
            }
        }
    
        private static void BringProcessToFront(Process process)
        {
            if (process == null)
            {
                return;
            }

            IntPtr mainWindowHandle = process.MainWindowHandle;
            bool isWindowMinimized = User32.IsIconic(mainWindowHandle);

            // SetForegroundWindow does not restore a minimized window, so it is restored first.
            if (isWindowMinimized)
            {
                User32.ShowWindow(mainWindowHandle, ShowWindowCmd.Restore);
            }

            // Set the real intent to ignore failure.
            User32.SetForegroundWindow(mainWindowHandle);
        }

        private static string GetRegistryValue(string keyName, string value)
        {
            object registryValue = Registry.LocalMachine.OpenSubKey(keyName)?.GetValue(value);
            // A missing key or value gives an empty string, which callers test through Length.
            return registryValue == null ? "" : registryValue.ToString();
        }

        private static string GetInstallPath()
        {
            StringBuilder key = new StringBuilder(@"Software\ObsaDex\");

            switch (Properties.Product.Default?.ProductName.ToLower())
            {
                case "camtasia":
                    // The first product's key ends in the major version plus .0, e.g. 9 gives
                    // ...\9.0; the executable name is appended straight onto the stored
                    // InstallPath, and an empty value stays empty.
                    key.Append("Camtasia Studio\\");
                    key.Append(Properties.Product.Default?.ProductMajorVersion);
                    key.Append(".0");
                    string installKeyCamtasia = GetRegistryValue(key.ToString(), "InstallPath");
                    return installKeyCamtasia.Length == 0 ? installKeyCamtasia : installKeyCamtasia + @"CamtasiaStudio.exe";
                case "snagit":
                    // The second product's key has no .0 suffix, and its GlobalInstallPath value
                    // is returned as is.
                    key.Append(@"SnagIt\");
                    key.Append(Properties.Product.Default?.ProductMajorVersion);
                    return GetRegistryValue(key.ToString(), "GlobalInstallPath");
                default:
                    return "";
            }
        }

        public static void OpenProduct()
        {
            string installPath = GetInstallPath();
            if (installPath.Length > 0)
            {
                Process.Start(installPath);
            }
        }

        /// <summary>
        /// Asks every process with that name to close its main window. The result stays true only
        /// if each request succeeds and the process exits within 3000 ms. After a failure, later
        /// processes are still asked to close but not waited for. No matching process gives true;
        /// any exception gives false.
        /// </summary>
        private static bool CloseExe(string processName)
        {
            try
            {
                Process[] runningProcesses = Process.GetProcessesByName(processName);

                bool result = true;

                if (runningProcesses.Length > 0)
                {
                    foreach (Process runningProcess in runningProcesses)
                    {
                        result &= runningProcess.CloseMainWindow();
                        if (result)
                        {
                            result &= runningProcess.WaitForExit(3000);
                        }
                    }
                }

                return result;
            }
            catch
            {
                return false;
            }
        }

        public static bool CloseProduct()
        {
            // The second product needs two processes closed: the editor is tried only after the
            // capture process closes, and either failure falls through to false.
            switch ((Properties.Product.Default?.ProductName).ToLower())
            {
                case "camtasia":
                    return CloseExe(_camtasiaProcessName);
                case "snagit":
                    if (CloseExe(_snagitCaptureProcessName))
                    {
                        return CloseExe(_snagitEditorProcessName);
                    }
                    break;
                default:
                    return false;
            }

            return false;
        }
    }
}
