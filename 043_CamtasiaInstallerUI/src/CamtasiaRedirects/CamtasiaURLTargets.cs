/*
 * Holds lowercase target-key string constants with no state or methods; because each is a C#
 * const, its value is compiled into any code that references it, so changing one requires
 * rebuilding those callers.
 */
namespace CamtasiaRedirects
{
    public static class CamtasiaURLTargets
    {
        /// <summary>
        /// Each value is a lowercase key with no separators, spelled differently from its
        /// constant's name.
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
