namespace WPFCommonFiles.Logging
{
    /// <summary>
    /// This class is used for synchronizing the trace level of our singleton thread safe logger (a wrapper around NLog) with the trace level of
    /// our native (C++) logger.
    /// </summary>
    public interface ITraceLoggingModifier
    {
        void UpdateLoggingSettings();
    }
}
