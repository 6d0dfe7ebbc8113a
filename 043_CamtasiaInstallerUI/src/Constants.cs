/*
 * Holds shared string keys: the editor executable name, the names of the bundle variables for
 * install directory, launch, shortcut, add-in, user data, language and internal state, the values
 * the internal-state variable can take, package ids matched against bundle data, and built-in
 * bundle variable names.
 */
namespace CamtasiaInstallerUI;

public static class Constants
{
    public const string CamtasiaEXEName = "CamtasiaStudio.exe";
    public const string INSTALLDIR = "INSTALLDIR";

    public const string TSC_START_NOW = "TSC_START_NOW";
    public const string TSC_DESKTOP_LINK = "TSC_DESKTOP_LINK";
    public const string TSC_INST_PP_ADDIN = "TSC_INST_PP_ADDIN";
    public const string TSC_KEEP_USER_DATA = "TSC_KEEP_USER_DATA";
    public const string TSC_LANG = "TSC_LANG";
    public const string TSC_BOOTSTRAPPER_INTERNAL_STATE = "TSC_BOOTSTRAPPER_INTERNAL_STATE";

    public const string InternalState_Install = "Install";
    public const string InternalState_Uninstall = "Uninstall";
    public const string InternalState_Modify = "Modify";
    public const string InternalState_Repair = "Repair";
    public const string InternalState_Cancel = "Cancel";

    public const string TSC_FEATURE_POWER_POINT_ADD_IN = "TSC_FEATURE_POWER_POINT_ADD_IN";
    public const string Camtasia_Power_Point_Add_In = "Options_PPAddin";

    /// <summary>
    /// Must equal a package's Package attribute in the bundle data.
    /// BootstrapperApplicationData.GetMSIProductCode repeats the same literal instead of using this
    /// constant.
    /// </summary>
    public const string CamtasiaInstaller64PackageId = "CamtasiaStudioInstallerx64";
    public const string WebView2PackageId = "WebView2Setup";
    public const string MSVCRedistx64PackageId = "MSVCRedist_x64Setup";

    public const string ProgramFiles6432Folder = "ProgramFiles6432Folder";
    
    public const string WixBundleLog = "WixBundleLog";
    public const string WixBundleVersion = "WixBundleVersion";
}
