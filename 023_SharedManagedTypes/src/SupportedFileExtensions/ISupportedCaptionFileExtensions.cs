namespace SharedManagedTypes.SupportedFileExtensions
{
    /// <summary>
    /// The caption file kinds that can be imported and exported, and the file dialog filters that
    /// offer them. Extensions are passed with their dot, e.g. ".srt".
    /// </summary>
    public interface ISupportedCaptionFileExtensions
    {
        bool IsExtensionSupported(string extension);

        string BuildSupportedImportFilterString();

        string BuildSupportedExportFilterString();
    }
}
