using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// General interface providing access to config values in native properties structure.
    /// </summary>
    public interface INativeConfigGate
    {
        /// <summary>
        /// Each type is read and written through the getter and setter that matches its value kind;
        /// a type is read with only one of them.
        /// </summary>
        bool GetNativeConfigBoolValue(NativeConfigType type);
        void SetNativeConfigBoolValue(NativeConfigType type, bool value);
        int GetNativeConfigIntValue(NativeConfigType type);
        void SetNativeConfigIntValue(NativeConfigType type, int value);
        double GetNativeConfigDoubleValue(NativeConfigType type);
        void SetNativeConfigDoubleValue(NativeConfigType type, double value);

        // No SetNativeConfigDefaultIntValue is necessary...it's used to retrive an initial value and persist it as a config value

        int GetNativeConfigDefaultIntValue(NativeConfigType type);

        string GetNativeConfigStringValue(NativeConfigType type);
        void SetNativeConfigStringValue(NativeConfigType type, string value);
        /// <summary>
        /// The MRU add and remove calls change a stored list instead of replacing the whole value
        /// as SetNativeConfigStringValue does.
        /// </summary>
        void AddNativeConfigStringValueToMRUList(NativeConfigType type, string value);
        void RemoveNativeConfigStringValueFromMRUList(NativeConfigType type, string value);
    }
}
