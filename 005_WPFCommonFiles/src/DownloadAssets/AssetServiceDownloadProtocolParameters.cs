using NeverTranslateNS;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Names of the protocol path and query keys used by asset import links. They are wrapped in
    /// NeverTranslate because these strings must match the link text exactly and must never be
    /// localised.
    /// </summary>
    public static class AssetServiceDownloadProtocolParameters
    {
        /// <summary>
        /// The path in the PROTOCOL for handling asset downloads
        /// </summary>
        public static string DownloadProtocolPath => NeverTranslateClass.NeverTranslate("assetImport");

        /// <summary>
        /// The key in the PROTOCOL to track the protocol
        /// </summary>
        public static string ProtocolKey => NeverTranslateClass.NeverTranslate("protocol");

        /// <summary>
        /// The key in the PROTOCOL to track the asset version
        /// </summary>
        public static string VersionKey => NeverTranslateClass.NeverTranslate("assetVersion");

        /// <summary>
        /// The key in the PROTOCOL to track the download path
        /// </summary>
        public static string DownloadPathKey => NeverTranslateClass.NeverTranslate("downloadPath");

        /// <summary>
        /// The key in the PROTOCOL to track the token
        /// </summary>
        public static string TokenKey => NeverTranslateClass.NeverTranslate("token");
    }
}
