// Stands in for SystemWrapper.Microsoft.Win32.RegistryWrap of the SystemWrapper package (assembly SystemWrapper).
using SystemInterface.Microsoft.Win32;

namespace SystemWrapper.Microsoft.Win32
{
    /// <summary>
    /// Hands on to Microsoft.Win32.Registry (Windows only).
    /// </summary>
    public class RegistryWrap : IRegistry
    {
        public IRegistryKey ClassesRoot => new RegistryKeyWrap(global::Microsoft.Win32.Registry.ClassesRoot);

        public IRegistryKey CurrentUser => new RegistryKeyWrap(global::Microsoft.Win32.Registry.CurrentUser);

        public IRegistryKey LocalMachine => new RegistryKeyWrap(global::Microsoft.Win32.Registry.LocalMachine);

        /// <summary>
        /// Null when the key does not exist; defaultValue when only the value is missing.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            return global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        /// <summary>
        /// Makes the key when it does not exist.
        /// </summary>
        public void SetValue(string keyName, string valueName, object value)
        {
            global::Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
        }
    }
}
