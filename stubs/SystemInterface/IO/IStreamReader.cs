// Stands in for SystemInterface.IO.IStreamReader of the SystemWrapper package (assembly SystemInterface).
using System;

namespace SystemInterface.IO
{
    /// <summary>
    /// A text reader over a stream or file, as System.IO.StreamReader.
    /// </summary>
    public interface IStreamReader : IDisposable
    {
        string ReadToEnd();
    }
}
