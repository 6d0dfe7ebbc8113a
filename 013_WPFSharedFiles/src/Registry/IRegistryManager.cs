/*
 * Reads and writes typed current-user registry values; a read returns the given default.
 */
namespace WPFSharedFiles.Registry
{
    public interface IRegistryManager
    {
        T ReadCurrentUserKey<T>(string registryPath, string key, T defaultValue);
        void WriteCurrentUserKey<T>(string registryPath, string key, T value);
    }
}
