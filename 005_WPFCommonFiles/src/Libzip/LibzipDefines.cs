/*
 * Holds fixed file names and extensions for library packages. As const strings, their values are
 * compiled into every caller.
 */
namespace WPFCommonFiles.Libzip
{
    public static class LibzipDefines
    {
        public const string LibzipInfoFileName = "Packages.json";
        public const string AssetFolderExtension = ".asset";
        public const string AssetProjExtension = ".assetproj";
        public const string AssetInfoExtension = ".info.json";
    }
}
