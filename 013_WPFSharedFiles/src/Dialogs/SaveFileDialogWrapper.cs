using Microsoft.Win32;

namespace WPFSharedFiles.Dialogs;

/// <summary>
/// A wrapper around the Microsoft.Win32.SaveFileDialog class, so we can mock them in unit tests.
/// </summary>
public class SaveFileDialogWrapper : FileDialogWrapper, ISaveFileDialogWrapper
{
    
    /// <summary>
    /// Creates a fresh save dialog each time, so no settings carry over from an earlier use.
    /// </summary>
    public override void CreateFileDialog()
    {
        FileDialog = new SaveFileDialog();
    }
}
