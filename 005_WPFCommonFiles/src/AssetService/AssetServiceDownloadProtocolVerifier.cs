/*
 * Checks an asset download request before it goes ahead. The asset's required version comes from
 * the parsed protocol parameters and must not be above the version provider's asset compatibility
 * version. The file name's extension must also map to a downloadable asset type. When a check
 * fails, an error message box naming the file is shown before false is returned.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Versioning;



namespace WPFCommonFiles.AssetService
{
    using ICamtasiaVersionProvider = WPFCommonFiles.Versioning.ICamtasiaVersionProvider;

    public class AssetServiceDownloadProtocolVerifier : IAssetServiceDownloadProtocolVerifier
    {
        private readonly ICamtasiaVersionProvider _camtasiaVersionProvider;
        private readonly IDownloadedAssetTypeFromFileExtensionRetriever _downloadedAssetTypeFromFileExtensionRetriever;
        private readonly IDialogDisplayer _dialogDisplayer;
        public AssetServiceDownloadProtocolVerifier(ICamtasiaVersionProvider camtasiaVersionProvider,
            IDownloadedAssetTypeFromFileExtensionRetriever downloadedAssetTypeFromFileExtensionRetriever,
            IDialogDisplayer dialogDisplayer)
        {
            _camtasiaVersionProvider = camtasiaVersionProvider ?? throw new ArgumentNullException(nameof(camtasiaVersionProvider));
            _downloadedAssetTypeFromFileExtensionRetriever = downloadedAssetTypeFromFileExtensionRetriever ?? throw new ArgumentNullException(nameof(downloadedAssetTypeFromFileExtensionRetriever));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
        }
        /// <summary>
        /// The version check runs first and stops at the first failure, so a file that fails both
        /// checks shows only the version dialog. If the version entry is missing, the Version
        /// constructor gets null; if it is malformed, parsing fails. Either way it throws instead
        /// of returning false.
        /// </summary>
        public bool ValidateProtocol(NameValueCollection protocolInformation, string fileName)
        {
            if (!ValidateVersion(new Version(protocolInformation[AssetServiceDownloadProtocolParameters.VersionKey]), fileName))
                return false;

            if (!ValidateType(fileName))
                return false;
            return true;
        }

        private bool ValidateVersion(Version assetRequiredVersion, string fileName)
        {
            // Versions compare major, minor, build and revision in turn, and an unset part ranks
            // lowest. A required 2.1 fails against a compatibility version of 2.0, while a
            // required 1.0 passes against 1.0.0.
            bool validVersion = assetRequiredVersion <= _camtasiaVersionProvider.GetAssetCompatibilityVersion();
            if (!validVersion)
            {
                _dialogDisplayer.DisplayMessageBox("Camtasia Editor",
                String.Format(WPFElementsRes.Properties.Resources.IDS_Asset_Version_Incompatible, fileName, assetRequiredVersion.ToString(), "Camtasia Editor"),
                 MessageBoxContentImage.Error);
            }

            return validVersion;
        }

        private bool ValidateType(string fileName)
        {
            // The extension keeps its dot, so "pack.zip" gives ".zip", and a name with no
            // extension gives an empty string. Any None from the retriever counts as an
            // unsupported type.
            var extension = Path.GetExtension(fileName);
            bool validType = _downloadedAssetTypeFromFileExtensionRetriever.GetTypeFromFileExtension(extension) != DownloadableAssetTypes.None;
            if (!validType)
            {
                _dialogDisplayer.DisplayMessageBox("Camtasia Editor",
                String.Format(WPFElementsRes.Properties.Resources.IDS_Asset_Version_Unsupported_Type, fileName, "Camtasia Editor"),
                 MessageBoxContentImage.Error);
            }

            return validType;
        }
    }
}
