namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Where a bridge session was started from.
    /// </summary>
    public enum BridgeInitiatorId
    {
        Recorder,
        Snagit,
        Zoom,
        Timeline,
        MediaBin,
        CommandLine,
        ImportedFile,
        OpenedFile,
        WelcomeAndWhatsNew
    }
}
