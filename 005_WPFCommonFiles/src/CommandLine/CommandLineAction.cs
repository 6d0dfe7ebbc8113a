namespace WPFCommonFiles.CommandLine
{
    /// <summary>
    /// What the editor does with the file a command line names.
    /// </summary>
    public enum CommandLineAction
    {
        None,
        OpenMedia,
        ImportMedia,
        AddToMediaBinOnly,
        StartFromRecorder,
        Produce,
        ImportToBridge,
        ImportToBridgeFromSnagit
    }
}
