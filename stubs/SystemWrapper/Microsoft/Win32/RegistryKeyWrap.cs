// Stands in for SystemWrapper.Microsoft.Win32.RegistryKeyWrap of the SystemWrapper package (assembly SystemWrapper).
using SystemInterface.Microsoft.Win32;
using RegistryKey = global::Microsoft.Win32.RegistryKey;

namespace SystemWrapper.Microsoft.Win32
{
    /// <summary>
    /// Wraps a Microsoft.Win32.RegistryKey (Windows only). A sub-key that can't be opened or made
    /// comes back as null, as from RegistryKey.
    /// </summary>
    public class RegistryKeyWrap : IRegistryKey
    {
        private readonly RegistryKey _registryKey;

        public RegistryKeyWrap(RegistryKey registryKey)
        {
            _registryKey = registryKey;
        }

        public IRegistryKey CreateSubKey(string subkey)
        {
            return Wrap(_registryKey.CreateSubKey(subkey));
        }

        public object GetValue(string name)
        {
            return _registryKey.GetValue(name);
        }

        public object GetValue(string name, object defaultValue)
        {
            return _registryKey.GetValue(name, defaultValue);
        }

        public IRegistryKey OpenSubKey(string name)
        {
            return Wrap(_registryKey.OpenSubKey(name));
        }

        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            return Wrap(_registryKey.OpenSubKey(name, writable));
        }

        public void SetValue(string name, object value)
        {
            _registryKey.SetValue(name, value);
        }

        public void Dispose()
        {
            _registryKey.Dispose();
        }

        private static IRegistryKey Wrap(RegistryKey registryKey)
        {
            return registryKey == null ? null : new RegistryKeyWrap(registryKey);
        }
    }
}
