/*
 * Adds a switch to the file dialog wrapper that allows selecting several files.
 */
namespace WPFSharedFiles.Dialogs
{
    public interface IOpenFileDialogWrapper : IFileDialogWrapper
    {
        bool Multiselect { get; set; }
    }
}
