/*
 * Pairs a primary file path with a backup file path, both read-only.
 */
namespace WPFCommonFiles.FileAccessor {
    public interface IPathProvider {
        string FilePath { get; }
        string BackupFilePath { get; }
    }
}
