/*
 * Holds the fixed strings used when reading asset-import protocol links and when choosing an asset
 * store address: the protocol path, the query keys for protocol, version, download path and token,
 * and one store address per server environment. Each value goes through NeverTranslate and is read
 * again on every access.
 */
using System.Collections.Generic;
using NeverTranslateNS;
using InteropDependencies.DevStageLive;

namespace WPFCommonFiles.DownloadAssets
{
	public static class AssetDownloadParameters
    {
		public static string DownloadProtocolPath => NeverTranslateClass.NeverTranslate("assetImport");

		public static string ProtocolKey => NeverTranslateClass.NeverTranslate("protocol");
		public static string VersionKey => NeverTranslateClass.NeverTranslate("assetVersion");
		public static string DownloadPathKey => NeverTranslateClass.NeverTranslate("downloadPath");
		public static string TokenKey => NeverTranslateClass.NeverTranslate("token");
		
		private static string AssetStoreDev => NeverTranslateClass.NeverTranslate("https://assets-dev.example");
		private static string AssetStoreStage => NeverTranslateClass.NeverTranslate("https://assets-stage.example");
		/// <summary>
		/// Public, unlike the Dev and Stage addresses, because the download launcher falls back to
		/// it when the environment config file gives no base address.
		/// </summary>
		public static string AssetStoreLive => NeverTranslateClass.NeverTranslate("https://assets.example");
        public static string AssetStoreBaseUrlKey => NeverTranslateClass.NeverTranslate("AssetStoreBaseUrl");

        /// <summary>
        /// A new dictionary is built on every read, so a caller that changes the returned
        /// dictionary does not affect later reads.
        /// </summary>
        public static Dictionary<ServerEnvironment, string> AssetStoreLinks => new Dictionary<ServerEnvironment, string>()
        {
            { InteropDependencies.DevStageLive.ServerEnvironment.Dev, AssetStoreDev },
            { InteropDependencies.DevStageLive.ServerEnvironment.Stage, AssetStoreStage },
            { InteropDependencies.DevStageLive.ServerEnvironment.Live, AssetStoreLive }
        };
    }
}
