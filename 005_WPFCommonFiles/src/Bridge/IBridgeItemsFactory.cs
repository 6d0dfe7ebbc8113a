using System.Collections.Generic;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Builds the items of each bridge tool tab.
    /// </summary>
    public interface IBridgeItemsFactory
    {
        void Initialize();

        IEnumerable<IBridgeItemViewModel> GetBridgeItems(BridgeToolOption bridgeToolOption);
    }
}
