namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Where an asset search was run from.
    /// </summary>
    public enum AssetServiceViewContext
    {
        Default,
        AdvancedSearch,
        FromSingleCategory,
        FromAllCategories,
        ClosableMediaBin
    }
}
