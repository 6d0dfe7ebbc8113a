using System;
using System.Globalization;
using SystemInterface.Microsoft.Win32;

namespace WPFSharedFiles.Registry
{
    /// <summary>
    /// Reads and writes values under the current user's hive through the registry wrapper. A missing key
    /// or value, or one that does not convert to the type asked for, reads as the default.
    /// </summary>
    public class RegistryManager : IRegistryManager
    {
        private readonly IRegistry _registry;

        public RegistryManager(IRegistry registry)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public T ReadCurrentUserKey<T>(string registryPath, string key, T defaultValue)
        {
            using (var registryKey = _registry.CurrentUser.OpenSubKey(registryPath))
            {
                var value = registryKey?.GetValue(key, defaultValue);
                if (value == null)
                {
                    return defaultValue;
                }

                if (value is T typedValue)
                {
                    return typedValue;
                }

                try
                {
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// Makes the key when it does not exist.
        /// </summary>
        public void WriteCurrentUserKey<T>(string registryPath, string key, T value)
        {
            using (var registryKey = _registry.CurrentUser.CreateSubKey(registryPath))
            {
                registryKey.SetValue(key, value);
            }
        }
    }
}
