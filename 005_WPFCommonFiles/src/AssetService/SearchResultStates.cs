namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// The outcome of the latest asset search, which the views show.
    /// </summary>
    public enum SearchResultStates
    {
        NoResults,
        SearchInProgress,
        HasResults,
        SearchIsSuccessful,
        SearchResultsFound,
        NoResultsFound,
        CannotReachService
    }
}
