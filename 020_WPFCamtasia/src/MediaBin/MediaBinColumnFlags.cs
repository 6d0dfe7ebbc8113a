namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// The media bin's detail columns, as stored in the "ColumnFlag" registry value.
    /// </summary>
    public enum MediaBinColumnFlags
    {
        Name
    }
}
