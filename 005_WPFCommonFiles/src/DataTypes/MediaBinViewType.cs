namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// How the media bin shows its items: as a list or details, or as thumbnails by media kind.
    /// </summary>
    public enum MediaBinViewType
    {
        Default,
        List,
        Detail,
        Audio,
        Image,
        Video
    }
}
