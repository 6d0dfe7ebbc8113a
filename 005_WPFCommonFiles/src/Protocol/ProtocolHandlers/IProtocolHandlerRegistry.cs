/*
 * Exposes the registered IProtocolHandler instances as a List, which callers can modify.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Protocol.ProtocolHandlers;

public interface IProtocolHandlerRegistry
{
    List<IProtocolHandler> RegisteredHandlers { get; }
}
