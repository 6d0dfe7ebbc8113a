/*
 * Stores Bridge settings in the current user registry, under a Bridge subkey of the editor's key.
 * Each BridgeToolOption keeps a string array under its enum name. The noise-removal choice is
 * stored as 1 or 0, and the last BridgeSize as its enum name. The subkey is opened once in the
 * constructor and reused by every read and write.
 */
namespace WPFCommonFiles.Bridge
{
    using EditionConstantsCS;
    using InteropDependencies.Bridge;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SystemInterface.Microsoft.Win32;
    using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

    public class BridgeRegistryConfig : IBridgeConfig
    {
        private const string BRIDGE_KEY = "Bridge";
        private const string AI_NOISE_REMOVAL_IS_SELECTED = "AINoiseRemovalIsSelected";
        private const string BRIDGE_SIZE = "Size";

        private readonly IRegistryKey _bridgeKey;
        
        public BridgeRegistryConfig(IRegistry registry, IRegistryKeyPathProviderWrapper registryKeyPathProviderWrapper)
        {
            if (registry == null)
            {
                throw new ArgumentNullException(nameof(registry));
            }

            if (registryKeyPathProviderWrapper == null)
            {
                throw new ArgumentNullException(nameof(registryKeyPathProviderWrapper));
            }

            // CreateSubKey is used for both levels, so the path exists after construction even on
            // first use.
            _bridgeKey = registry.CurrentUser
                                  .CreateSubKey(registryKeyPathProviderWrapper.EditorRegKeyPath)
                                  .CreateSubKey(BRIDGE_KEY);
        }

        /// <summary>
        /// Returns one entry per BridgeToolOption value. An option with no stored value maps to
        /// null, and a stored value of another type fails the string[] cast.
        /// </summary>
        public IDictionary<BridgeToolOption, string[]> ReadValues()
        {
            var result = new Dictionary<BridgeToolOption, string[]>();
            foreach (var bridgeToolOptionItem in (BridgeToolOption[])Enum.GetValues(typeof(BridgeToolOption)))
            {
                result.Add(bridgeToolOptionItem, (string[]) _bridgeKey.GetValue(bridgeToolOptionItem.ToString()));
            }

            return result;
        }


        /// <summary>
        /// Null arrays are skipped and null elements dropped. An array left empty writes nothing,
        /// so the old stored value remains. Example: ["x", null] saves ["x"], while [null] leaves
        /// the earlier value in place.
        /// </summary>
        public void SaveValues(IDictionary<BridgeToolOption, string[]> values)
        {
            foreach (var item in values)
            {
                if (item.Value != null)
                {
                    var bridgeItems = item.Value.Where(item => item != null).ToArray();

                    if (bridgeItems.Any())
                    {
                        _bridgeKey.SetValue(item.Key.ToString(), bridgeItems);
                    }
                }
            }
        }

        public bool GetAINoiseRemovalIsSelected()
           => Convert.ToBoolean(_bridgeKey.GetValue(AI_NOISE_REMOVAL_IS_SELECTED, 1));

        public void SetAINoiseRemovalIsSelected(bool selected)
            => _bridgeKey.SetValue(AI_NOISE_REMOVAL_IS_SELECTED, selected ? 1 : 0);

        public void SaveBridgeSize(BridgeSize size) =>
            _bridgeKey.SetValue(BRIDGE_SIZE, size.ToString());

        public BridgeSize? GetBridgeSize() =>
            Enum.TryParse(Convert.ToString(_bridgeKey.GetValue(BRIDGE_SIZE)), out BridgeSize size) ? size : null;
    }
}
