namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// The media bin's settings kept in the registry (MediaBinConfig).
    /// </summary>
    public interface IMediaBinConfig
    {
    }
}
