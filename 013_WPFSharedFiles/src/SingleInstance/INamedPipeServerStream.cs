/*
 * Wraps a named pipe server stream and its factory. The server waits for a client with the
 * Begin/End asynchronous pattern, in which EndWaitForConnection completes the wait that
 * BeginWaitForConnection started.
 */
using System;
using System.IO.Pipes;

using SystemInterface.IO;

namespace WPFSharedFiles.SingleInstance
{
    public interface INamedPipeServerStream : IStream, IDisposable
    {
        IAsyncResult BeginWaitForConnection(AsyncCallback callback, object state);
        void EndWaitForConnection(IAsyncResult asyncResult);
    }
    public interface INamedPipeServerStreamFactory
    {
        INamedPipeServerStream CreateNamedPipeServerStream(string pipeName, PipeDirection pipeDirection);
    }
}
