using Microsoft.Win32;
using RegistryAccess.Interfaces;

namespace WPFCamtasia
{
    /// <summary>
    /// This class is a wrapper for the static class RegistryKey and the class RegistryKey
    /// Instances of this object are used in the code that gets the install language.  This allows
    /// the code to easily be mocked and Unit Tested.
    /// </summary>
    public class RegistryKeyWrapper : IRegistryKey
    {
        /// <summary>
        /// May be null; GetValue then returns the default value and Close does nothing.
        /// </summary>
        private readonly RegistryKey _registryKey;

        public RegistryKeyWrapper(RegistryKey registryKey)
        {
            _registryKey = registryKey;
        }

        /// <summary>
        /// <see cref="RegistryKey.OpenSubKey(string, bool)"/>
        /// </summary>
        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            var subKey = _registryKey.OpenSubKey(name, writable);
            // A missing subkey yields null rather than a wrapper, so callers can keep testing the
            // result for null.
            if (subKey == null)
            {
                return null;
            }
            return new RegistryKeyWrapper(subKey);
        }

        /// <summary>
        /// <see cref="RegistryKey.GetValue(string, object)"/>
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            if (_registryKey == null)
            {
                return defaultValue;
            }
            return _registryKey.GetValue(name, defaultValue);
        }

        /// <summary>
        /// <see cref="RegistryKey.Close()"/>
        /// </summary>
        public void Close()
        {
            _registryKey?.Close();
        }
    }
}
