/*
 * Wraps a named pipe client stream and its factory. A client can connect with a timeout and check
 * whether it is connected, all through a stream interface.
 */
using System;
using System.IO.Pipes;

using SystemInterface.IO;

namespace WPFSharedFiles.SingleInstance
{
    public interface INamedPipeClientStream : IStream, IDisposable
    {
        bool IsConnected { get; }
        void Connect(int timeout);
    }

    public interface INamedPipeClientStreamFactory
    {
        INamedPipeClientStream CreateNamedPipeClientStream(string pipeName, PipeDirection pipeDirection);
    }
}
