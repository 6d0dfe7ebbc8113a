namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The order the media bin lists its items in; kept in the registry as its number.
    /// </summary>
    public enum MediaBinSortType
    {
        Name,
        Type,
        Duration,
        Size,
        Dimensions,
        Date,
        DateAdded,
        Recent
    }
}
