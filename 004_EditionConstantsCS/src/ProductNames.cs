/*
 * Display and internal product names; the UI and recorder names equal Products.CamtasiaEditor and
 * Products.CamtasiaRecorder.
 */
namespace EditionConstantsCS;

public static class ProductNames
{
	public const string UIProductName = "Camtasia Editor";
	public const string RecorderProductName = "Camtasia Editor Recorder";
	public const string LegacyProductName = "Camtasia Studio";
	public const string InternalProductName = "Camtasia";
}
