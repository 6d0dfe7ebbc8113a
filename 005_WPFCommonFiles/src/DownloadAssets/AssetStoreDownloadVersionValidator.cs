using System;
using WPFCommonFiles.Versioning;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    public class AssetStoreDownloadVersionValidator : IDownloadVersionValidator
    {
        private readonly ICamtasiaVersionProvider _camtasiaVersionProvider;

        public AssetStoreDownloadVersionValidator(ICamtasiaVersionProvider camtasiaVersionProvider)
        {
            _camtasiaVersionProvider = camtasiaVersionProvider ??
                throw new ArgumentNullException(nameof(camtasiaVersionProvider));
        }

        /// <summary>
        /// Passes when the required version is no newer than the installed full version, so equal
        /// versions pass; required 5.1 fails against installed 5.0.
        /// </summary>
        public bool ValidateVersion(Version downloadRequiredVersion) =>
            downloadRequiredVersion <= _camtasiaVersionProvider.GetFullVersion();
    }
}
