// Stands in for SystemWrapper.IO.StreamReaderWrap of the SystemWrapper package (assembly SystemWrapper).
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    /// <summary>
    /// Wraps a System.IO.StreamReader; disposing the wrap disposes the reader and its stream.
    /// </summary>
    public class StreamReaderWrap : IStreamReader
    {
        private readonly StreamReader _streamReader;

        public StreamReaderWrap(StreamReader streamReader)
        {
            _streamReader = streamReader;
        }

        public string ReadToEnd()
        {
            return _streamReader.ReadToEnd();
        }

        public void Dispose()
        {
            _streamReader.Dispose();
        }
    }
}
