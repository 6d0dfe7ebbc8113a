/*
 * Declares one call that creates registry keys for a given protocol scheme.
 */
namespace WPFCommonFiles.Protocol;

public interface IRegistryProtocolWriter
{
    void CreateProtocolRegistryKeys(string protocolScheme);
}
