// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Features
{
    /// <summary>
    /// Holds a single folder name constant, "Features".
    /// </summary>
    public static class FeatureDefines
    {
        public const string FeaturesFolderName = "Features";
    }
}
