/*
 * Defines the Prism event that items publish when a look or layout is applied, carrying the tool
 * option, size and item id.
 */
namespace WPFCommonFiles.Bridge
{
    using Prism.Events;
    using System.Diagnostics.CodeAnalysis;
    using InteropDependencies.Bridge;

    [ExcludeFromCodeCoverage]
    public class BridgeSelectionChangedEvent : PubSubEvent<BridgeSelectionChangedEventArgs> { }

    public class BridgeSelectionChangedEventArgs
    {
        public BridgeSelectionChangedEventArgs(BridgeToolOption bridgeToolOption, BridgeSize bridgeSize, string id)
        {
            BridgeToolOption = bridgeToolOption;
            BridgeSize = bridgeSize;
            Id = id;
        }

        /// <summary>
        /// For callers without a size, this overload fills in BridgeSize.Horizontal.
        /// </summary>
        public BridgeSelectionChangedEventArgs(BridgeToolOption bridgeToolOption, string id) : this(bridgeToolOption, BridgeSize.Horizontal, id) { }

        public BridgeToolOption BridgeToolOption { get; }

        public BridgeSize BridgeSize { get; }

        public string Id { get; }
    }
}
