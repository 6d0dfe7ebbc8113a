namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// How an output ended, with the message shown for an error.
    /// </summary>
    public struct OutputResultInfo
    {
        public OutputResult Result { get; set; }

        public string Message { get; set; }
    }
}
