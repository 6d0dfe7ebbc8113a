/*
 * Creates and deletes temporary directories; the optional deleteWithAll and showRetryDialog flags
 * both default to true.
 */
namespace WPFCommonFiles.Storage;

public interface ITempDirectoryStorageManager
{
    string CreateDirectory(string directoryName, bool deleteWithAll = true);

    string CreateDirectory();

    void DeleteDirectory(string directoryPath);

    void DeleteAllCreatedDirectories(bool showRetryDialog = true);

    string CreateLibraryTempDirectory(string libraryTempFolder);
}
