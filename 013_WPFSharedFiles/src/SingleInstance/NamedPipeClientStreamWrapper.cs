/*
 * Wraps a NamedPipeClientStream behind the INamedPipeClientStream interface, so code can work with
 * an interface rather than the framework class. Nearly every member forwards to the one wrapped
 * stream. The copy and Synchronized members take other IStream values and reach their real streams
 * through StreamInstance.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace WPFSharedFiles.SingleInstance
{
	public class NamedPipeClientStreamWrapper : INamedPipeClientStream
	{
		/// <summary>
		/// Every forwarding member goes through this one stream, which is also what StreamInstance
		/// exposes.
		/// </summary>
		private readonly NamedPipeClientStream _namedPipeClientStream;

		public NamedPipeClientStreamWrapper(string serverName, string pipeName, PipeDirection direction, PipeOptions options)
		{
			_namedPipeClientStream = new NamedPipeClientStream(serverName, pipeName, direction, options);
		}

		/// <summary>
		/// The as cast yields null for any stream that is not a NamedPipeClientStream, and each
		/// member here would then dereference null.
		/// </summary>
		public NamedPipeClientStreamWrapper(Stream stream)
		{
			_namedPipeClientStream = stream as NamedPipeClientStream;
		}

		public bool IsConnected => _namedPipeClientStream.IsConnected;
		/// <summary>
		/// Timeout is in milliseconds; the framework throws TimeoutException when no server accepts
		/// the connection in time.
		/// </summary>
		public void Connect(int timeout) => _namedPipeClientStream.Connect(timeout);
		public void Close() => _namedPipeClientStream.Close();

		/// <summary>
		/// The standard dispose pattern, in which suppressing finalization keeps the GC from
		/// scheduling a finalizer pass for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// With disposing false (a finalizer call) nothing is released, because only the managed
		/// wrapped stream is owned.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				_namedPipeClientStream.Dispose();
		}

		public bool CanRead => _namedPipeClientStream.CanRead;
		public bool CanSeek => _namedPipeClientStream.CanSeek;
		public bool CanTimeout => _namedPipeClientStream.CanTimeout;
		public bool CanWrite => _namedPipeClientStream.CanWrite;
		/// <summary>
		/// Pipe streams do not support seeking, so Length, Position, Seek and SetLength throw
		/// NotSupportedException from the framework.
		/// </summary>
		public long Length => _namedPipeClientStream.Length;
		public long Position { get => _namedPipeClientStream.Position; set => _namedPipeClientStream.Position = value; }
		public int ReadTimeout { get => _namedPipeClientStream.ReadTimeout; set => _namedPipeClientStream.ReadTimeout = value; }
		public int WriteTimeout { get => _namedPipeClientStream.WriteTimeout; set => _namedPipeClientStream.WriteTimeout = value; }
		/// <summary>
		/// Hands out the raw framework stream, which CopyTo and Synchronized use to unwrap IStream
		/// arguments.
		/// </summary>
		public Stream StreamInstance => _namedPipeClientStream;
		
		public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state) 
			=> _namedPipeClientStream.BeginRead(buffer, offset, count, callback, state);

		public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state) 
			=> _namedPipeClientStream.BeginWrite(buffer, offset, count, callback, state);

		public int EndRead(IAsyncResult asyncResult) => _namedPipeClientStream.EndRead(asyncResult);
		public void EndWrite(IAsyncResult asyncResult) => _namedPipeClientStream.EndWrite(asyncResult);
		public void Flush() => _namedPipeClientStream.Flush();
		public Task FlushAsync() => _namedPipeClientStream.FlushAsync();
		public int Read(byte[] buffer, int offset, int count) => _namedPipeClientStream.Read(buffer, offset, count);
		public Task<int> ReadAsync(byte[] buffer, int offset, int count) => _namedPipeClientStream.ReadAsync(buffer, offset, count);

		public Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) 
			=> _namedPipeClientStream.ReadAsync(buffer, offset, count, cancellationToken);

		public int ReadByte() => _namedPipeClientStream.ReadByte();
		public long Seek(long offset, SeekOrigin origin) => _namedPipeClientStream.Seek(offset, origin);
		public void SetLength(long value) => _namedPipeClientStream.SetLength(value);
		/// <summary>
		/// Ignores this instance and wraps a synchronized version of the argument's underlying
		/// stream in a StreamWrap.
		/// </summary>
		public IStream Synchronized(IStream stream) => new StreamWrap(Stream.Synchronized(stream.StreamInstance));
		public void Write(byte[] buffer, int offset, int count) => _namedPipeClientStream.Write(buffer, offset, count);
		public Task WriteAsync(byte[] buffer, int offset, int count) => _namedPipeClientStream.WriteAsync(buffer, offset, count);

		public Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) 
			=> _namedPipeClientStream.WriteAsync(buffer, offset, count, cancellationToken);

		public void WriteByte(byte value) => _namedPipeClientStream.WriteByte(value);
		/// <summary>
		/// The destination is unwrapped to its framework Stream, since NamedPipeClientStream.CopyTo
		/// needs a Stream.
		/// </summary>
		public void CopyTo(IStream destination) => _namedPipeClientStream.CopyTo(destination.StreamInstance);
		public void CopyTo(IStream destination, int bufferSize) => _namedPipeClientStream.CopyTo(destination.StreamInstance, bufferSize);
		public Task CopyToAsync(IStream destination) => _namedPipeClientStream.CopyToAsync(destination.StreamInstance);
		public Task CopyToAsync(IStream destination, int bufferSize) => _namedPipeClientStream.CopyToAsync(destination.StreamInstance, bufferSize);

		public Task CopyToAsync(IStream destination, int bufferSize, CancellationToken cancellationToken)
			=> _namedPipeClientStream.CopyToAsync(destination.StreamInstance, bufferSize, cancellationToken);
	}
}
