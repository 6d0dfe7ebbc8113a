namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// A file dialog that asks where to save a file; FileName holds the chosen path.
    /// </summary>
    public interface ISaveFileDialogWrapper : IFileDialogWrapper
    {
    }
}
