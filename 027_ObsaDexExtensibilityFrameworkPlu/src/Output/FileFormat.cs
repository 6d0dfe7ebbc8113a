namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// The file formats an output module accepts.
    /// </summary>
    public enum FileFormat
    {
        FileFormatMp4,
        Targa
    }
}
