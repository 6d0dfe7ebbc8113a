using System.Collections.Generic;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The backgrounds the bridge offers.
    /// </summary>
    public interface IBridgeBackgroundsRetriever
    {
        IEnumerable<BridgeBackground> GetBackgrounds();
    }
}
