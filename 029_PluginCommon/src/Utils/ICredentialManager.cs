/*
 * Contract for storing, reading and deleting a credential keyed by application name.
 */
namespace PluginCommon.Utils
{
    public interface ICredentialManager
    {
        void WriteCredential(Credential credential);
        Credential ReadCredential(string applicationName);
        void DeleteCredential(string applicationName);
    }
}
