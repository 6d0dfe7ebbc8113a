using System.Collections.Generic;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Loads, applies and saves the items selected on each bridge tool tab.
    /// </summary>
    public interface IBridgeSelector
    {
        void LoadSelections(BridgeInitiatorId bridgeInitiatorId);

        void LoadSelections(IDictionary<BridgeToolOption, string[]> selections);

        void InitializeSelection(BridgeToolOption bridgeToolOption);

        void SaveSelections(IEnumerable<BridgeTool> bridgeTools);
    }
}
