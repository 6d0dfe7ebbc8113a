/*
 * Contract that returns the long form of a given path.
 */
namespace WPFSharedFiles.Paths
{
    public interface IPathHelper
    {
        string GetLongPath(string path);
    }
}
