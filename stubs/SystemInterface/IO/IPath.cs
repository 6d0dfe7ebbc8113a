// Stands in for SystemInterface.IO.IPath of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.IO
{
    /// <summary>
    /// The static members of System.IO.Path.
    /// </summary>
    public interface IPath
    {
        string Combine(string path1, string path2);

        string GetDirectoryName(string path);

        string GetFileNameWithoutExtension(string path);

        string GetFullPath(string path);

        string GetPathRoot(string path);
    }
}
