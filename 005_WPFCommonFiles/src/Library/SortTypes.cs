namespace WPFCommonFiles.Library
{
    /// <summary>
    /// The orders in which library assets are listed.
    /// </summary>
    public enum SortTypes
    {
        Name,
        Type,
        DateAdded,
        DateUsed
    }
}
