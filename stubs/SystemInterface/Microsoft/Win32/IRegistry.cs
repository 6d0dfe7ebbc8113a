// Stands in for SystemInterface.Microsoft.Win32.IRegistry of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.Microsoft.Win32
{
    /// <summary>
    /// The root keys and the static value members of Microsoft.Win32.Registry. A key name starts with
    /// its root, e.g. "HKEY_CURRENT_USER\Software".
    /// </summary>
    public interface IRegistry
    {
        IRegistryKey ClassesRoot { get; }

        IRegistryKey CurrentUser { get; }

        IRegistryKey LocalMachine { get; }

        object GetValue(string keyName, string valueName, object defaultValue);

        void SetValue(string keyName, string valueName, object value);
    }
}
