namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Whether a media bin item's source can be reached; the engine reports it as a number
    /// (BinItemEventArgs.ItemOfflineStatus) that the media bin casts to this type.
    /// </summary>
    public enum BinItemOfflineStatus
    {
    }
}
