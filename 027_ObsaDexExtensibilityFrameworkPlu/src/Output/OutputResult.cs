namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// How an output ended. An empty result reads as an error, never as a success.
    /// </summary>
    public enum OutputResult
    {
        Error,
        Canceled,
        Success
    }
}
