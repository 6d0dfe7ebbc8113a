// Stands in for SystemWrapper.IO.StreamReaderFactory of the SystemWrapper package (assembly SystemWrapper).
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Makes a StreamReaderWrap over a stream or a file.
    /// </summary>
    public class StreamReaderFactory : IStreamReaderFactory
    {
        public IStreamReader Create(IStream stream)
        {
            return new StreamReaderWrap(new StreamReader(stream.StreamInstance));
        }

        public IStreamReader Create(string path)
        {
            return new StreamReaderWrap(new StreamReader(path));
        }
    }
}
