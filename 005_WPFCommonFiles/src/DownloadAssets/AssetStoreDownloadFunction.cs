using System;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Hands each new downloader the sink its progress reports go to.
    /// </summary>
    public delegate IProgress<DownloadProgress> AssetStoreDownloadFunction();
}
