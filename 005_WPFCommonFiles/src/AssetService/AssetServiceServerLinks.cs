/*
 * Maps each ServerEnvironment to the base URI of the asset-service API.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.DevStageLive;

namespace WPFCommonFiles.AssetService
{
    public static class AssetServiceServerLinks
    {
        private static Uri AssetServiceAPIDev => new(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://librarysub1-api.cloud-dev.example/"));
        private static Uri AssetServiceAPIStage => new(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://librarysub-api.cloud-stage.example/"));
        public static Uri AssetServiceAPILive => new(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://library-api.cloud.example/"));

        /// <summary>
        /// Built once at type initialization, so each entry keeps a single Uri instance even though
        /// the three properties create a new one on every read.
        /// </summary>
        public static IReadOnlyDictionary<ServerEnvironment, Uri> AssetServiceAPILinks { get; } = new Dictionary<ServerEnvironment, Uri>
        {
            [ServerEnvironment.Development] = AssetServiceAPIDev,
            [ServerEnvironment.Stage] = AssetServiceAPIStage,
            [ServerEnvironment.Production] = AssetServiceAPILive
        };
    }
}
