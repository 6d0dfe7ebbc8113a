/*
 * Maps a file name given without a directory to a file path.
 */
namespace Zoom.Import
{
    public interface ICreatedFilesAndDirectories
    {
        string CreateUniqueFilePath(string fileNameNoPath);
    }
}
