/*
 * Declares one check that takes protocol name-value pairs together with a file name and answers
 * true or false.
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
    public interface IAssetServiceDownloadProtocolVerifier
    {
        bool ValidateProtocol(NameValueCollection protocolInformation, string fileName);
    }
}
