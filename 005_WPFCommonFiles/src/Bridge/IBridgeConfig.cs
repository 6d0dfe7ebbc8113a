/*
 * Declares stored bridge settings as matching read and save pairs: string-array values per tool
 * option, the AI noise removal selection, and the window size, whose read may yield null.
 */
using System.Collections.Generic;
using InteropDependencies.Bridge;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Keeps the bridge's selections and settings between sessions.
    /// </summary>
    public interface IBridgeConfig
    {
        IDictionary<BridgeToolOption, string[]> ReadValues();

        void SaveValues(IDictionary<BridgeToolOption, string[]> values);

        bool GetAINoiseRemovalIsSelected();

        void SetAINoiseRemovalIsSelected(bool selected);

        void SaveBridgeSize(BridgeSize size);

        BridgeSize? GetBridgeSize();
    }
}
