// Stand-in for the configuration that the native engine stores: each entry keeps in memory what the
// editor last set; an entry never set reads as its default (false, 0, an empty string).
using System.Collections.Generic;
using InteropDependencies.Registry;

namespace Editor
{
    public class NativeConfigGate : INativeConfigGate
    {
        private readonly Dictionary<NativeConfigType, object> _values = new Dictionary<NativeConfigType, object>();

        private T Get<T>(NativeConfigType type, T defaultValue) => _values.TryGetValue(type, out var value) ? (T)value : defaultValue;

        public bool GetNativeConfigBoolValue(NativeConfigType type) => Get(type, false);

        public void SetNativeConfigBoolValue(NativeConfigType type, bool value) => _values[type] = value;

        public int GetNativeConfigIntValue(NativeConfigType type) => Get(type, GetNativeConfigDefaultIntValue(type));

        public void SetNativeConfigIntValue(NativeConfigType type, int value) => _values[type] = value;

        public int GetNativeConfigDefaultIntValue(NativeConfigType type) => 0;

        public double GetNativeConfigDoubleValue(NativeConfigType type) => Get(type, 0d);

        public void SetNativeConfigDoubleValue(NativeConfigType type, double value) => _values[type] = value;

        public string GetNativeConfigStringValue(NativeConfigType type) => Get(type, GetNativeConfigDefaultStringValue(type));

        public string GetNativeConfigDefaultStringValue(NativeConfigType type) => string.Empty;
    }
}
