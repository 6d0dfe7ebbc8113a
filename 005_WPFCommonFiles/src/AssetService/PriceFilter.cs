namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// Which assets a search returns: all of them or only the free ones.
    /// </summary>
    public enum PriceFilter
    {
        All,
        Free
    }
}
