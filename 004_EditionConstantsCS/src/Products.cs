/*
 * Product name constants. Products.Camtasia fills the registry key path format in
 * RegistryKeyPathProvider, which CultureLoader opens to read the install language.
 */
namespace EditionConstantsCS;

public static class Products
{
	public const string ObsaDex = "ObsaDex";
	public const string Camtasia = "Camtasia";
	public const string Audiate = "Audiate";
	public const string Snagit = "Camtasia Snagit";
	public const string Editor = "Editor";
	public const string CamtasiaEditor = "Camtasia Editor";
	public const string CamtasiaRecorder = "Camtasia Editor Recorder";
	public const string CamtasiaRev = "Camtasia Rev";
	public const string SnagitEditor = "Snagit Editor";
}
