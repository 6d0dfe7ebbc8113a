/*
 * Receives the argument lists that later launches send over a named pipe and hands each list to
 * the command-line handler. ListenForOtherInstances captures the caller's SynchronizationContext
 * and opens the first pipe server, named with the mutex name so that every launch reaches the same
 * pipe. Each accepted connection is read one argument per line until the client closes its end. A
 * new server is then opened, and the arguments are posted to the captured context when one exists.
 * Dispose sets a flag and closes the current server, which ends the pending wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Listens, in the first instance, for the arguments a second launch hands over and runs them
    /// like its own command line, on the thread that started listening.
    /// </summary>
    public sealed class FirstInstance : IDisposable
    {
        private readonly IMutexNameProvider _mutexNameProvider;
        private readonly INamedPipeServerStreamFactory _pipeServerFactory;
        private readonly ICommandLineArgHandler _commandLineArgHandler;
        /// <summary>
        /// Null when listening started on a thread without a context, such as a plain thread-pool
        /// thread; handlers then run on the pipe's callback thread.
        /// </summary>
        private SynchronizationContext _context;
        private INamedPipeServerStream _pipeServer;
        private bool _disposed;

        public FirstInstance(IMutexNameProvider mutexNameProvider, INamedPipeServerStreamFactory pipeServerFactory, ICommandLineArgHandler commandLineArgHandler)
        {
            _mutexNameProvider = mutexNameProvider ?? throw new ArgumentNullException(nameof(mutexNameProvider));
            _pipeServerFactory = pipeServerFactory ?? throw new ArgumentNullException(nameof(pipeServerFactory));
            _commandLineArgHandler = commandLineArgHandler ?? throw new ArgumentNullException(nameof(commandLineArgHandler));
        }

        public void ListenForOtherInstances()
        {
            _context = SynchronizationContext.Current;
            WaitForNextInstance();
        }

        private void WaitForNextInstance()
        {
            _pipeServer = _pipeServerFactory.CreateNamedPipeServerStream(_mutexNameProvider.GetMutexName(), PipeDirection.In);
            _pipeServer.BeginWaitForConnection(OnConnected, _pipeServer);
        }

        private void OnConnected(IAsyncResult result)
        {
            var pipeServer = (INamedPipeServerStream)result.AsyncState;
            var args = new List<string>();
            try
            {
                pipeServer.EndWaitForConnection(result);
                using var reader = new StreamReader(pipeServer.StreamInstance);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    args.Add(line);
                }
            }
            catch (ObjectDisposedException)
            {
                // A server that is already disposed lands here, and returning means no new server
                // is opened, so listening stops.
                return;
            }
            catch (IOException)
            {
            }
            finally
            {
                pipeServer.Dispose();
            }

            // Dispose can run while a client is being read; this flag stops a new server from
            // being opened after that.
            if (_disposed)
            {
                return;
            }

            // The next launch is listened for before these arguments run.
            WaitForNextInstance();
            if (_context != null)
            {
                _context.Post(_ => _commandLineArgHandler.HandleArgs(args.ToArray()), null);
            }
            else
            {
                _commandLineArgHandler.HandleArgs(args.ToArray());
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _pipeServer?.Dispose();
        }
    }
}
