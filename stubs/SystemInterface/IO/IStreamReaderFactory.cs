// Stands in for SystemInterface.IO.IStreamReaderFactory of the SystemWrapper package (assembly SystemInterface).
namespace SystemInterface.IO
{
    /// <summary>
    /// Makes an IStreamReader over a stream or a file.
    /// </summary>
    public interface IStreamReaderFactory
    {
        IStreamReader Create(IStream stream);

        IStreamReader Create(string path);
    }
}
