using System;
using System.Linq;

namespace CSBA
{
    /// <summary>
    /// Constants shared across various parts of the application.
    /// </summary>
    public static class Constants
    {
        public const string CamtasiaEXEName = @"CamtasiaStudio.exe";

        // Variable used to feature activation on installation
        public const string TSC_FEATURE_POWER_POINT_ADD_IN = "TSC_FEATURE_POWER_POINT_ADD_IN";

        // Variable that stored bootstrapper internal state
        public const string TSC_BOOTSTRAPPER_INTERNAL_STATE = "TSC_BOOTSTRAPPER_INTERNAL_STATE";

        // Installation directory variable
        public const string INSTALLDIR = "INSTALLDIR";

        // State variable 
        public const string InternalState_Install = "Install";
        /// <summary>
        /// These values are written into TSC_BOOTSTRAPPER_INTERNAL_STATE and read back as strings,
        /// so their spelling must match on both sides.
        /// </summary>
        public const string InternalState_Uninstall = "Uninstall";
        public const string InternalState_Modify = "Modify";
        public const string InternalState_Repair = "Repair";
        public const string InternalState_Cancel = "Cancel";

        // Feature which is always installed in new installation.
        public const string CamtasiaAlwaysPresentFeature = "RegInfo.ini";

        // Is the Powerpoint Addin feature installed?
        public const string Camtasia_Power_Point_Add_In = "Options_PPAddin";

        // Bundle package identifiers.
        public const string CamtasiaInstaller64PackageId = "CamtasiaStudioInstallerx64";
        /// <summary>
        /// These ids must match the package ids in the bundle, or lookups by id find nothing.
        /// </summary>
        public const string DotNetPackageId = "NetFx46Redist";

        // Tells the installer that .NET Framework 4.6 is already installed, so skip checking for it.
        public const string FORCE_DOTNET_ALREADY_INSTALLED = "FORCE_DOTNET_ALREADY_INSTALLED";

        // File system location for Program Files folder under 64-bit Windows.
        public const string ProgramFiles6432Folder = "ProgramFiles6432Folder";

        // Location of the log file of this bundle which includes logs from all chained MSIs, etc.
        public const string WixBundleLog = "WixBundleLog";

        // Version of the bundle which can be changed by the build system.
        public const string WixBundleVersion = "WixBundleVersion";

        /// <summary>
        /// Variable names such as this one are looked up by exact string in the bootstrapper, so
        /// renaming one here without renaming the bundle variable means the value is never seen.
        /// </summary>
        public const string TSC_START_NOW = "TSC_START_NOW";

        public const string TSC_DESKTOP_LINK = "TSC_DESKTOP_LINK";

        public const string TSC_INST_PP_ADDIN = "TSC_INST_PP_ADDIN";

        public const string TSC_INST_MEDIA_LIBRARY = "TSC_INST_MEDIA_LIBRARY";

        /// <summary>
        /// Paired with UserDataState: this holds whether user data is kept or deleted on removal.
        /// </summary>
        public const string TSC_KEEP_USER_DATA = "TSC_KEEP_USER_DATA";

        // Location of the language user is running the installer in
        public const string TSC_LANG = "TSC_LANG";
    }
}
