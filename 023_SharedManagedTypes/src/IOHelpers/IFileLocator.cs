namespace SharedManagedTypes.IOHelpers
{
    /// <summary>
    /// Shows a file to the user in the system file browser, with the file selected.
    /// </summary>
    public interface IFileLocator
    {
        void LocateFile(string filePath);
    }
}
