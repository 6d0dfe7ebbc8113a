/*
 * The kinds of asset a download can be. None is 0, which is also the enum's default value.
 */
namespace WPFCommonFiles.DownloadAssets;

public enum DownloadableAssetTypes
{
    None,
    Audio,
    Image,
    Video,
    Library,
    DeviceFrame,
    Template,
    Package,
}
