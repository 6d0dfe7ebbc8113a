/*
 * Gives the shortcut file path and a separate backup file path.
 */
namespace WPFCamtasia.Shortcuts
{
    public interface IShortcutPathProvider
    {
        string FilePath { get; }
        string BackupFilePath { get; }
    }
}
