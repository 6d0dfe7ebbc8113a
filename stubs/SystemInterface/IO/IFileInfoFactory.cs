// Stands in for SystemInterface.IO.IFileInfoFactory of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.IO
{
    /// <summary>
    /// Makes an IFileInfo for a path.
    /// </summary>
    public interface IFileInfoFactory
    {
        IFileInfo Create(string path);
    }
}
