/*
 * Adapter that exposes a NamedPipeServerStream through the INamedPipeServerStream interface, so
 * code written against that interface runs on a real pipe. Each member forwards to the single held
 * pipe stream. One constructor creates that stream with an access control list, and the other
 * takes it from an existing Stream. Members that take an IStream pass on its StreamInstance, so
 * other wrapped streams can exchange data with the pipe.
 */
using System.IO.Pipes;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace WPFSharedFiles.SingleInstance;

public class NamedPipeServerStreamWrapper : INamedPipeServerStream
{
    public NamedPipeServerStreamWrapper(
        string pipeName,
        PipeDirection direction,
        int maxNumberOfServerInstances,
        PipeTransmissionMode transmissionMode,
        PipeOptions options,
        int inBufferSize,
        int outBufferSize,
        PipeSecurity pipeSecurity)
    {
        // The parameters go unchanged to NamedPipeServerStreamAcl.Create, which applies
        // pipeSecurity as the pipe is created; failures from Create propagate out of this
        // constructor.
        _namedPipeServerStream = NamedPipeServerStreamAcl.Create(
            pipeName,
            direction,
            maxNumberOfServerInstances,
            transmissionMode,
            options,
            inBufferSize,
            outBufferSize,
            pipeSecurity);
    }

    public NamedPipeServerStreamWrapper(Stream stream)
    {
        // The as cast yields null for any stream that is not a NamedPipeServerStream, and every
        // member then throws NullReferenceException, so callers must pass a pipe server stream.
        _namedPipeServerStream = stream as NamedPipeServerStream;
    }

    /// <summary>
    /// Starts an asynchronous wait for a client; EndWaitForConnection must later be called with the
    /// returned IAsyncResult to finish the wait and raise any error.
    /// </summary>
    public IAsyncResult BeginWaitForConnection(AsyncCallback callback, Object state)
    {
        return _namedPipeServerStream.BeginWaitForConnection(callback, state);
    }

    public void EndWaitForConnection(IAsyncResult asyncResult)
    {
        _namedPipeServerStream.EndWaitForConnection(asyncResult);
    }

    public void Close()
    {
        _namedPipeServerStream.Close();
    }

    /// <summary>
    /// Disposes the pipe through the protected overload and tells the garbage collector that no
    /// finalization is needed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only a true disposing argument releases the pipe; an override in a subclass can free its own
    /// resources and then call this base method.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _namedPipeServerStream.Dispose();
        }
    }

    public bool CanRead => _namedPipeServerStream.CanRead;

    /// <summary>
    /// Pipes are not seekable: CanSeek is false, and the pipe stream throws NotSupportedException
    /// for Length, Position, Seek and SetLength, which are forwarded unchanged.
    /// </summary>
    public bool CanSeek => _namedPipeServerStream.CanSeek;

    public bool CanTimeout => _namedPipeServerStream.CanTimeout;

    public bool CanWrite => _namedPipeServerStream.CanWrite;

    public long Length => _namedPipeServerStream.Length;

    public long Position
    {
        get => _namedPipeServerStream.Position;
        set => _namedPipeServerStream.Position = value;
    }

    /// <summary>
    /// Usable only where CanTimeout is true; otherwise the base Stream implementation throws
    /// InvalidOperationException for both timeouts.
    /// </summary>
    public int ReadTimeout
    {
        get => _namedPipeServerStream.ReadTimeout;
        set => _namedPipeServerStream.ReadTimeout = value;
    }

    public int WriteTimeout
    {
        get => _namedPipeServerStream.WriteTimeout;
        set => _namedPipeServerStream.WriteTimeout = value;
    }

    /// <summary>
    /// Exposes the held pipe as a plain Stream for APIs that need one; it is the same object, so
    /// disposing it through either path affects both.
    /// </summary>
    public Stream StreamInstance => _namedPipeServerStream;

    /// <summary>
    /// Each Begin call must be matched by its End call with the returned IAsyncResult.
    /// </summary>
    public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
    {
        return _namedPipeServerStream.BeginRead(buffer, offset, count, callback, state);
    }

    public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
    {
        return _namedPipeServerStream.BeginWrite(buffer, offset, count, callback, state);
    }

    public Int32 EndRead(IAsyncResult asyncResult)
    {
        return _namedPipeServerStream.EndRead(asyncResult);
    }

    public void EndWrite(IAsyncResult asyncResult)
    {
        _namedPipeServerStream.EndWrite(asyncResult);
    }

    public void Flush()
    {
        _namedPipeServerStream.Flush();
    }

    /// <summary>
    /// This overload and the ReadAsync and WriteAsync overloads without a token run with
    /// CancellationToken.None.
    /// </summary>
    public Task FlushAsync()
    {
        return _namedPipeServerStream.FlushAsync();
    }

    public Int32 Read(byte[] buffer, int offset, int count)
    {
        return _namedPipeServerStream.Read(buffer, offset, count);
    }

    public Task<int> ReadAsync(byte[] buffer, int offset, int count)
    {
        return _namedPipeServerStream.ReadAsync(buffer, offset, count);
    }

    public Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        return _namedPipeServerStream.ReadAsync(buffer, offset, count, cancellationToken);
    }

    /// <summary>
    /// Returns -1 once the end of the stream is reached.
    /// </summary>
    public int ReadByte()
    {
        return _namedPipeServerStream.ReadByte();
    }

    public Int64 Seek(Int64 offset, SeekOrigin origin)
    {
        return _namedPipeServerStream.Seek(offset, origin);
    }

    public void SetLength(Int64 value)
    {
        _namedPipeServerStream.SetLength(value);
    }

    /// <summary>
    /// The argument's stream is wrapped, not this instance's.
    /// </summary>
    public IStream Synchronized(IStream stream)
    {
        return new StreamWrap(Stream.Synchronized(stream.StreamInstance));
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        _namedPipeServerStream.Write(buffer, offset, count);
    }

    public Task WriteAsync(byte[] buffer, int offset, int count)
    {
        return _namedPipeServerStream.WriteAsync(buffer, offset, count);
    }

    public Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        return _namedPipeServerStream.WriteAsync(buffer, offset, count, cancellationToken);
    }

    public void WriteByte(byte value)
    {
        _namedPipeServerStream.WriteByte(value);
    }

    /// <summary>
    /// Reads the pipe until its end and writes into the destination's underlying Stream; the buffer
    /// size is left to Stream.CopyTo.
    /// </summary>
    public void CopyTo(IStream destination)
    {
        _namedPipeServerStream.CopyTo(destination.StreamInstance);
    }

    public void CopyTo(IStream destination, int bufferSize)
    {
        _namedPipeServerStream.CopyTo(destination.StreamInstance, bufferSize);
    }

    public Task CopyToAsync(IStream destination)
    {
        return _namedPipeServerStream.CopyToAsync(destination.StreamInstance);
    }

    public Task CopyToAsync(IStream destination, int bufferSize)
    {
        return _namedPipeServerStream.CopyToAsync(destination.StreamInstance, bufferSize);
    }

    public Task CopyToAsync(IStream destination, int bufferSize, CancellationToken cancellationToken)
    {
        return _namedPipeServerStream.CopyToAsync(destination.StreamInstance, bufferSize, cancellationToken);
    }

    /// <summary>
    /// Set once in a constructor, and null when the Stream constructor is given a stream that is
    /// not a pipe server stream.
    /// </summary>
    private readonly NamedPipeServerStream _namedPipeServerStream;
}
