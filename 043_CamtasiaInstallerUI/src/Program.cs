using System;
using System.Collections.Generic;
using System.Linq;
using WixToolset.BootstrapperApplicationApi;

namespace CamtasiaInstallerUI
{
    /// <summary>
    /// Start of the installer with the stand-in engine (stubs/WixToolset.BootstrapperApplicationApi), which
    /// does the installer engine's part: it reads the bundle data, sets the bundle's variables, creates the
    /// bootstrapper application and runs it (detect, the main window, plan and apply on the user's choice).
    /// Command line as the engine's: /uninstall, /repair or /modify for the action, /quiet or /passive for
    /// the display, and NAME=VALUE for the variables the bundle lets the command line set.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The bundle's variables and their defaults; [Name] in a value is another variable.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> BundleVariables = new Dictionary<string, string>
        {
            ["WixBundleVersion"] = "1.0.0.0",
            ["INSTALLDIR"] = "[ProgramFiles6432Folder]ObsaDex\\Camtasia",
            ["TSC_DESKTOP_LINK"] = "1",
            ["TSC_START_NOW"] = "1",
            ["TSC_INST_PP_ADDIN"] = "1",
            ["TSC_KEEP_USER_DATA"] = "1",
        };

        [STAThread]
        public static int Main(string[] args)
        {
            var action = args.Contains("/uninstall") ? LaunchAction.Uninstall
                : args.Contains("/repair") ? LaunchAction.Repair
                : args.Contains("/modify") ? LaunchAction.Modify
                : LaunchAction.Install;
            var display = args.Contains("/quiet") ? Display.None : args.Contains("/passive") ? Display.Passive : Display.Full;
            var engine = new StandInEngine(new BootstrapperCommand(action, display, args.Where(a => !a.StartsWith("/")).ToArray()), new BootstrapperApplicationData());
            foreach (var variable in BundleVariables)
            {
                engine.SetVariableString(variable.Key, variable.Value, variable.Value.Contains('['));
            }

            return engine.Run(new CamtasiaBootstrapperApplication());
        }
    }
}
