// Stand-in for the configuration that the native engine stores: each entry keeps what the editor last
// set, written to the engine's configuration file when the editor closes and read at the next start;
// an entry never set reads as its default (false, 0, an empty string; the default project frame rate is
// 30, the rate the editor's own edit-rate provider starts at, so the preferences find it among their rates;
// the welcome screen at startup is on).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using InteropDependencies.Registry;

namespace Editor
{
    public class NativeConfigGate : INativeConfigGate
    {
        private readonly Dictionary<NativeConfigType, object> _values = new Dictionary<NativeConfigType, object>();

        private T Get<T>(NativeConfigType type, T defaultValue) => _values.TryGetValue(type, out var value) ? (T)Convert.ChangeType(value, typeof(T)) : defaultValue;

        /// <summary>
        /// Puts the entries set into the configuration file's content, each under its name.
        /// </summary>
        public void Save(JsonObject file) => file[nameof(NativeConfigGate)] = JsonSerializer.SerializeToNode(_values);

        /// <summary>
        /// Takes the entries the configuration file holds (a number is read as the type asked for).
        /// </summary>
        public void Load(JsonObject file)
        {
            if (file[nameof(NativeConfigGate)] is not JsonObject entries)
                return;
            foreach (var (name, value) in entries)
            {
                if (Enum.TryParse<NativeConfigType>(name, out var type) && value is JsonValue entry)
                    _values[type] = entry.GetValueKind() switch { JsonValueKind.String => entry.GetValue<string>(), JsonValueKind.Number => entry.GetValue<double>(), _ => entry.GetValue<bool>() };
            }
        }

        public bool GetNativeConfigBoolValue(NativeConfigType type) => Get(type, type == NativeConfigType.ShowWelcomeScreenOnStartup);

        public void SetNativeConfigBoolValue(NativeConfigType type, bool value) => _values[type] = value;

        public int GetNativeConfigIntValue(NativeConfigType type) => Get(type, GetNativeConfigDefaultIntValue(type));

        public void SetNativeConfigIntValue(NativeConfigType type, int value) => _values[type] = value;

        public int GetNativeConfigDefaultIntValue(NativeConfigType type) => type == NativeConfigType.DefaultProjectRate ? 30 : 0;

        public double GetNativeConfigDoubleValue(NativeConfigType type) => Get(type, 0d);

        public void SetNativeConfigDoubleValue(NativeConfigType type, double value) => _values[type] = value;

        public string GetNativeConfigStringValue(NativeConfigType type) => Get(type, GetNativeConfigDefaultStringValue(type));

        public void SetNativeConfigStringValue(NativeConfigType type, string value) => _values[type] = value;

        public string GetNativeConfigDefaultStringValue(NativeConfigType type) => string.Empty;
    }
}
