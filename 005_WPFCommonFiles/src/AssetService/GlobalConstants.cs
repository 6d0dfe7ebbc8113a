using CurrentVersion;

namespace WPFCommonFiles.AssetService;

/// <summary>
/// Version strings the asset-service requests name this editor by, taken from its version constants.
/// </summary>
internal static class GlobalConstants
{
    public const string ShortVersionStringMajorMinorPatch = VersionConstants.CurrVersionNoBuild;
}
