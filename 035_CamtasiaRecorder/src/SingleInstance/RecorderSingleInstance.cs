using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Holds the recorder's single-instance mutex. A second launch hands its arguments to the first
    /// instance, one per line, and exits.
    /// </summary>
    public sealed class RecorderSingleInstance : IDisposable
    {
        /// <summary>
        /// How long a second launch waits for the first instance to accept its arguments.
        /// </summary>
        private const int ConnectTimeoutMs = 200;

        private readonly IMutexNameProvider _mutexNameProvider;
        private readonly INamedPipeClientStreamFactory _pipeClientFactory;
        private Mutex _mutex;

        public RecorderSingleInstance()
            : this(new RecorderMutexNameProvider(), new NamedPipeClientStreamFactory())
        {
        }

        public RecorderSingleInstance(IMutexNameProvider mutexNameProvider, INamedPipeClientStreamFactory pipeClientFactory)
        {
            _mutexNameProvider = mutexNameProvider ?? throw new ArgumentNullException(nameof(mutexNameProvider));
            _pipeClientFactory = pipeClientFactory ?? throw new ArgumentNullException(nameof(pipeClientFactory));
        }

        public void EnsureIsFirstInstanceOrExit(string[] args)
        {
            if (IsFirstInstance())
            {
                return;
            }

            PassArgsToFirstInstance(args);
            Environment.Exit(0);
        }

        /// <summary>
        /// Only the first instance owns the mutex, until Dispose.
        /// </summary>
        public bool IsFirstInstance()
        {
            var mutex = new Mutex(true, _mutexNameProvider.GetMutexName(), out var createdNew);
            if (createdNew)
            {
                _mutex = mutex;
            }
            else
            {
                mutex.Dispose();
            }

            return createdNew;
        }

        /// <summary>
        /// A first instance that does not answer in time gets nothing; the arguments are dropped.
        /// </summary>
        public void PassArgsToFirstInstance(string[] args)
        {
            try
            {
                using var pipeClient = _pipeClientFactory.CreateNamedPipeClientStream(_mutexNameProvider.GetMutexName(), PipeDirection.Out);
                pipeClient.Connect(ConnectTimeoutMs);
                using var writer = new StreamWriter(pipeClient.StreamInstance);
                foreach (var arg in args)
                {
                    writer.WriteLine(arg);
                }
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
            }
        }

        public void Dispose()
        {
            _mutex?.ReleaseMutex();
            _mutex?.Dispose();
            _mutex = null;
        }
    }
}
