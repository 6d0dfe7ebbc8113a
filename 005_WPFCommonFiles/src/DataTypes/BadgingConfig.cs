/*
 * Stores two visibility flags, Learn and WhatsNew, as values under a Badging subkey of the key
 * passed to the constructor. Each property setter writes its value to the registry at once. Load
 * reads both back and uses true when a value is missing or can't be parsed. Every read or write
 * opens the subkey, creating it if absent, and disposes it after that one operation.
 */
using System;
using System.ComponentModel;
using SystemInterface.Microsoft.Win32;

namespace WPFCommonFiles.DataTypes
{
    public class BadgingConfig
    {
        private readonly IRegistryKey _registryKey;
        public bool WhatsNew
        {
            get => _whatsNew;
            set
            {
                _whatsNew = value;
                this.Set<bool>(RegistryIdentifiers.WHATS_NEW_VISIBLE, WhatsNew);
            }
        }
        private bool _whatsNew;

        public bool Learn
        {
            get => _learn;
            set
            {
                _learn = value;
                this.Set<bool>(RegistryIdentifiers.LEARN_VISIBLE, Learn);
            }
        }
        private bool _learn;

        public BadgingConfig(IRegistryKey editorKey)
        {
            _registryKey = editorKey;
        }

        public void Load()
        {
            // Assigning through the setters writes each loaded value back, so after Load both
            // values exist in the registry even if they were missing before.
            Learn = this.Get(RegistryIdentifiers.LEARN_VISIBLE, true);
            WhatsNew = this.Get(RegistryIdentifiers.WHATS_NEW_VISIBLE, true);
        }

        public void Save()
        {
            this.Set<bool>(RegistryIdentifiers.LEARN_VISIBLE, Learn);
            this.Set<bool>(RegistryIdentifiers.WHATS_NEW_VISIBLE, WhatsNew);
        }

        private IRegistryKey OpenBadgingKey()
        {
            return _registryKey.OpenSubKey("Badging", true) ?? _registryKey.CreateSubKey("Badging");
        }

        private T Get<T>(string name, T defaultValue)
        {
            using var key = OpenBadgingKey();
            var result = key.GetValue(name);
            if (result == null)
            {
                return defaultValue;
            }

            TypeConverter cvt = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                // The value is parsed from its text form by the converter for T; only a
                // FormatException falls back to the default, and other exceptions propagate.
                return (T)cvt.ConvertFromString(result.ToString());
            }
            catch (FormatException)
            {
                return defaultValue;
            }
        }

        private void Set<T>(string name, T value)
        {
            using var key = OpenBadgingKey();
            key.SetValue(name, value);
        }
    }
}
