// Stands in for SystemWrapper.IO.StreamWrap of the SystemWrapper package (assembly SystemWrapper).
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Wraps a System.IO.Stream; disposing the wrap disposes the stream.
    /// </summary>
    public class StreamWrap : IStream
    {
        public StreamWrap(Stream stream)
        {
            StreamInstance = stream;
        }

        public Stream StreamInstance { get; }

        public void Close()
        {
            StreamInstance.Close();
        }

        public void CopyTo(IStream destination)
        {
            StreamInstance.CopyTo(destination.StreamInstance);
        }

        public void Dispose()
        {
            StreamInstance.Dispose();
        }
    }
}
