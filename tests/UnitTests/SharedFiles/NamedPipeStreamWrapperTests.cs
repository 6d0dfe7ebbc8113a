/*
 * Connects a real named pipe pair in each test, wrapping one end with the single-instance wrapper,
 * then writes one byte through the stream that Synchronized returns and reads it raw at the other
 * end. Both ends use one server instance, byte mode and asynchronous options.
 */
using System;
using System.IO.Pipes;
using System.Threading.Tasks;
using WPFSharedFiles.SingleInstance;
using Xunit;

namespace UnitTests.SharedFiles
{
    /// <summary>
    /// The single-instance pipe wrappers: Synchronized hands back a stream that still carries the
    /// pipe's bytes.
    /// </summary>
    public class NamedPipeStreamWrapperTests
    {
        /// <summary>
        /// Each test instance gets a fresh pipe name, so tests running in parallel never open the
        /// same pipe.
        /// </summary>
        private readonly string _pipeName = "pipe-wrapper-tests-" + Guid.NewGuid().ToString("N");

        [Fact]
        public async Task AByteWrittenThroughTheSynchronizedClientStreamReachesTheServer()
        {
            using var server = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            using var client = new NamedPipeClientStreamWrapper(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            // The wait is started before Connect so the server is accepting when the client
            // arrives; Connect gives up after 10000 ms.
            var connected = server.WaitForConnectionAsync();
            client.Connect(10000);
            await connected;

            // Synchronized is given the wrapper itself; any byte value would do for the check.
            using var synchronizedStream = client.Synchronized(client);
            synchronizedStream.StreamInstance.WriteByte(42);

            Assert.Equal(42, server.ReadByte());
        }

        [Fact]
        public async Task AByteWrittenThroughTheSynchronizedServerStreamReachesTheClient()
        {
            using var server = new NamedPipeServerStreamWrapper(new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous));
            using var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            // FromAsync turns the wrapper's Begin/End pair into an awaitable task.
            var connected = Task.Factory.FromAsync(server.BeginWaitForConnection, server.EndWaitForConnection, null);
            client.Connect(10000);
            await connected;

            using var synchronizedStream = server.Synchronized(server);
            synchronizedStream.StreamInstance.WriteByte(42);

            Assert.Equal(42, client.ReadByte());
        }
    }
}
