namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// Verbosity of an integration log message. A higher value means more detail, so a message is
    /// written when its value is not above the configured one.
    /// </summary>
    public enum AudiateLoggingVerbosity
    {
        Off,
        Error,
        Warning,
        Information
    }
}
