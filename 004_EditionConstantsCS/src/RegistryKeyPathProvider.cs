using System.Globalization;
using System.Text;

namespace EditionConstantsCS;

public static class RegistryKeyPathProvider
{
	/// <summary>
	/// Formats to Software\ObsaDex\Camtasia; the invariant culture keeps the path the same under
	/// any UI culture.
	/// </summary>
	public static string CamtasiaRegistryKeyPath => string.Format( CultureInfo.InvariantCulture, CamtasiaRegistryKeyPathFormat, Products.Camtasia );

	public static string RecorderRegKeyPath => CamtasiaRegistryKeyPath + @"\Recorder";
	public static string EditorRegKeyPath => CamtasiaRegistryKeyPath + @"\Editor";

	public const string REGISTRY_KEY_FORMAT = @"Software\ObsaDex\{0}";

	/// <summary>
	/// Parsed once so each path lookup skips reparsing the format.
	/// </summary>
	private static readonly CompositeFormat CamtasiaRegistryKeyPathFormat = CompositeFormat.Parse( REGISTRY_KEY_FORMAT );
}
