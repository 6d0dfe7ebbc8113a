/*
 * Maps plugin identifiers to export routes and keeps per-route flags for markers, captions,
 * quizzes and hotspots. Every flag defaults to false. The static dictionary holds entries for
 * Exporter and YouTube only, so indexing it with None throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Production;

public class SupportedFeatures
{
    public static ExportRoute GetExportRouteForPlugin(string pluginId)
    {
        switch (pluginId)
        {
            case "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}": return ExportRoute.YouTube;
            // Any other identifier, including null or one with different letter case, maps to
            // None, because the string comparison is exact.
            default: return ExportRoute.None;
        }
    }

	public bool SupportMarker { get; set; } = false;
	public bool SupportCaption { get; set; } = false;
	public bool SupportQuiz { get; set; } = false;
	public bool SupportHotspot { get; set; } = false;

	public static Dictionary<ExportRoute, SupportedFeatures> ExportRouteSupportedFeatures { get; } = new()
	{
		{ ExportRoute.Exporter, new() { SupportMarker = false, SupportCaption = false, SupportQuiz = false, SupportHotspot = false } },
		{ ExportRoute.YouTube, new() { SupportMarker = true, SupportCaption = true, SupportQuiz = false, SupportHotspot = false } },
	};
}
