/*
 * Event arguments for a finished download. They carry AssetDownloadData, which the constructor
 * requires to be non-null.
 */
using System;

namespace WPFCommonFiles.AssetService
{
    public class AssetDownloadFinishedEventArgs : EventArgs
    {
        public AssetDownloadFinishedEventArgs(AssetDownloadData assetDownloadData)
        {
            AssetDownloadData = assetDownloadData ?? throw new ArgumentNullException(nameof(assetDownloadData)); 
        }

        public AssetDownloadData AssetDownloadData { get; }
    }
}
