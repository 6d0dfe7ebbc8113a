using System.Collections.Generic;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The filter files the bridge offers.
    /// </summary>
    public interface IBridgeFiltersRetriever
    {
        IEnumerable<string> GetFilters();
    }
}
