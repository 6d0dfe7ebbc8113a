namespace InteropDependencies.Registry
{
    /// <summary>
    /// Gate through which managed code reads and writes the configuration the engine stores.
    /// </summary>
    public interface INativeConfigGate
    {
        bool GetNativeConfigBoolValue(NativeConfigType type);

        void SetNativeConfigBoolValue(NativeConfigType type, bool value);

        int GetNativeConfigIntValue(NativeConfigType type);

        void SetNativeConfigIntValue(NativeConfigType type, int value);

        /// <summary>
        /// Returns the value the entry has when the user never changed it.
        /// </summary>
        int GetNativeConfigDefaultIntValue(NativeConfigType type);

        double GetNativeConfigDoubleValue(NativeConfigType type);

        void SetNativeConfigDoubleValue(NativeConfigType type, double value);

        string GetNativeConfigStringValue(NativeConfigType type);

        void SetNativeConfigStringValue(NativeConfigType type, string value);

        /// <summary>
        /// Returns the value the entry has when the user never changed it.
        /// </summary>
        string GetNativeConfigDefaultStringValue(NativeConfigType type);
    }
}
