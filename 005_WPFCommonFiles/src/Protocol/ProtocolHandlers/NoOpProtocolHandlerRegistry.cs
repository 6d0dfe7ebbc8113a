/*
 * A protocol handler registry whose list starts empty and is filled by nothing in this class.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class NoOpProtocolHandlerRegistry : IProtocolHandlerRegistry
    {
        public List<IProtocolHandler> RegisteredHandlers { get; } = new();
    }
}
