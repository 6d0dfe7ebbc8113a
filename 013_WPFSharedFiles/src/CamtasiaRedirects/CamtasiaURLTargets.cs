/*
 * String constants used as redirect URL targets; each value is a short lowercase key.
 */
namespace CamtasiaRedirects
{    
    public static class CamtasiaURLTargets
    {
        /// <summary>
        /// Const values are compiled into every assembly that references them, so changing one
        /// means rebuilding those assemblies.
        /// </summary>
        public const string TSC_URL_TARGET_CAMSTUDIO_NET_INSTALL_FAILURE = "netinstallfailure";
        public const string TSC_URL_TARGET_CAMSTUDIO_WEBVIEW2_INSTALL_FAILURE = "webview2installfailure";
        public const string TSC_URL_TARGET_CAMSTUDIO_MSVCREDIST_X64_INSTALL_FAILURE = "msvcredistx64installfailure";
        public const string TSC_URL_TARGET_CAMSTUDIO_TSCSUPPORT_LICENSING = "tssupportlicensing";
        public const string TSC_URL_TARGET_CAMSTUDIO_OBSADEX_PRIVACY = "tsprivacy";
        public const string TSC_URL_TARGET_CAMSTUDIO_LEARNING_TECH_SUPPORT = "tssupport";
        public const string TSC_URL_TARGET_CAMSTUDIO_OBSADEX_CONTACT = "tscontact";
    }
}
