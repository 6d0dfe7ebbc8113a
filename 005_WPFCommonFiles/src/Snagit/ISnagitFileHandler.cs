/*
 * Syncs a replaced file with a temp file, and copies a temp file, returning a path.
 */
namespace WPFCommonFiles.Snagit;

public interface ISnagitFileHandler
{
    void SyncFiles(string replacedFilepath, string tempFilepath);

    string CopyFileToCamtasiaFolder(string tempFilePath);
}
