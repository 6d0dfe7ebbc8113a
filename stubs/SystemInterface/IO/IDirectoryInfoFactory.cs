// Stands in for SystemInterface.IO.IDirectoryInfoFactory of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.IO
{
    /// <summary>
    /// Makes an IDirectoryInfo for a path.
    /// </summary>
    public interface IDirectoryInfoFactory
    {
        IDirectoryInfo Create(string path);
    }
}
