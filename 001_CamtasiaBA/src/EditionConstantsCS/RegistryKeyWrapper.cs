/*
 * Adapts a Microsoft.Win32 RegistryKey to IRegistryKey, so registry reads can be substituted
 * through the interface.
 */
using Microsoft.Win32;

namespace EditionConstantsCS
{
  public class RegistryKeyWrapper : IRegistryKey
  {
    private readonly RegistryKey _registryKey;

    public RegistryKeyWrapper(RegistryKey registryKey)
    {
      _registryKey = registryKey;
    }

    public IRegistryKey OpenSubKey(string name, bool writable)
    {
      var regKey = _registryKey.OpenSubKey(name, writable);
      // A missing subkey yields null rather than a wrapper around null, so callers must test the
      // result for null before reading.
      return regKey != null ? new RegistryKeyWrapper(regKey) : null;
    }

    public object GetValue(string name, object defaultValue)
    {
      return _registryKey == null ? defaultValue : _registryKey.GetValue(name, defaultValue);
    }

    public void Close()
    {
      _registryKey?.Close();
    }
  }
}
