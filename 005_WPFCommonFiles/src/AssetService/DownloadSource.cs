namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// Where an asset download was started from.
    /// </summary>
    public enum DownloadSource
    {
        Unknown,
        ToolPanel,
        Protocol
    }
}
