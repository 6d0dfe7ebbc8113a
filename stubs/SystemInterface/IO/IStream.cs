// Stands in for SystemInterface.IO.IStream of the SystemWrapper package (assembly SystemInterface).
using System;
using System.IO;

namespace SystemInterface.IO
{
    /// <summary>
    /// A stream. StreamInstance gives the System.IO.Stream itself, for APIs that need one.
    /// </summary>
    public interface IStream : IDisposable
    {
        Stream StreamInstance { get; }

        void Close();

        void CopyTo(IStream destination);
    }
}
