/*
 * Maps each ServerEnvironment to the base Uri of the entitlement service and exposes the Live Uri
 * and a configuration key name on their own.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.DevStageLive;
using NeverTranslateNS;

namespace WPFCommonFiles.AssetService;

public static class EntitlementAPIParameters
{
    /// <summary>
    /// Each read of these properties builds a new Uri; Dev and Stage are only reachable through the
    /// dictionary below.
    /// </summary>
    private static Uri EntitlementAPIDev => new(NeverTranslateClass.NeverTranslate("https://entitlement.dev.example/"));
    private static Uri EntitlementAPIStage => new(NeverTranslateClass.NeverTranslate("https://entitlement.stage.example/"));
    public static Uri EntitlementAPILive => new(NeverTranslateClass.NeverTranslate("https://entitlement.live.example/"));

    public static string EntitlementAPIBaseUrlKey => NeverTranslateClass.NeverTranslate("EntitlementAPIBaseUrl");

    /// <summary>
    /// Built once at static initialization and holds exactly Dev, Stage and Live; indexing with any
    /// other value throws KeyNotFoundException.
    /// </summary>
    public static IReadOnlyDictionary<ServerEnvironment, Uri> EntitlementsServiceAPILinks { get; } = new Dictionary<ServerEnvironment, Uri>
    {
        { ServerEnvironment.Dev, EntitlementAPIDev },
        { ServerEnvironment.Stage, EntitlementAPIStage },
        { ServerEnvironment.Live, EntitlementAPILive }
    };
}
