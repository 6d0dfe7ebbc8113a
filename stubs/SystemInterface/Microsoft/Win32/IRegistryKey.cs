// Stands in for SystemInterface.Microsoft.Win32.IRegistryKey of the SystemWrapper package (assembly SystemInterface).
using System;

namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// A registry key, as Microsoft.Win32.RegistryKey. OpenSubKey returns null for a missing key.
    /// </summary>
    public interface IRegistryKey : IDisposable
    {
        IRegistryKey CreateSubKey(string subkey);

        object GetValue(string name);

        object GetValue(string name, object defaultValue);

        IRegistryKey OpenSubKey(string name);

        IRegistryKey OpenSubKey(string name, bool writable);

        void SetValue(string name, object value);
    }
}
