/*
 * Three calls on the same protocol string: a compatibility test, an executability test and
 * execution.
 */
namespace WPFCommonFiles.Protocol.ProtocolHandlers;

public interface IProtocolHandler
{
    bool IsCompatibleProtocol(string protocolString);
    bool CanExecuteProtocol(string protocolString);
    void ExecuteProtocolAction(string protocolString);
}
