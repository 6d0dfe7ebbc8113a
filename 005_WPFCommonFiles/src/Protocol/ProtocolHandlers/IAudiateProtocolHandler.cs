/*
 * Exposes start and completion events for protocol execution, with plain EventArgs.
 */
using System;

namespace WPFCommonFiles.Protocol.ProtocolHandlers;

public interface IAudiateProtocolHandler
{
    event EventHandler ProtocolExecutionStarted;
    event EventHandler ProtocolExecutionCompleted;
}
