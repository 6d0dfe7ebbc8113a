/*
 * Detects whether another copy of the app is already running in the same session through a named
 * mutex, and relays command-line arguments from a later copy to the first one over a named pipe
 * that reuses the mutex name. IsFirstInstance has to run first, since it builds the name both pipe
 * ends use. The first copy calls ReceiveArgsFromOtherInstance to start an asynchronous pipe
 * server. A later copy calls PassArgsToFirstInstance, which writes each non-empty argument as one
 * line. The server callback collects the lines, parses them, runs them on the UI thread through
 * the command executor, and then reopens the pipe for the next sender.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;
using NeverTranslateNS;
using System.Linq;
using System.Reflection;
using ObsaDex.Win32;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json;
using WPFCommonFiles.CommandLine;

namespace WPFCamtasia
{
    public class SingleInstance : IDisposable
    {
        /// <summary>
        /// Held only by the first instance; it stays null in any later copy.
        /// </summary>
        private Mutex _mutex;
        private bool _isFirstInstance;
        private bool _firstInstanceDetermined;
        private string _mutexName;
        /// <summary>
        /// Filled line by line by the pipe callback and cleared after each connection.
        /// </summary>
        public List<string> transferredArgs = new List<string>();
        /// <summary>
        /// Must be set before a connection arrives, because the pipe callback calls it.
        /// </summary>
        public ICommandLineExecutor argExecutor;

        public SingleInstance()
        {
        }

        public void SetCommandExecutor(ICommandLineExecutor commandExecutor)
        {
            argExecutor = commandExecutor;
        }
        
        public bool IsFirstInstance()
        {
            // The result is cached, so repeated calls don't open another mutex.
            if (_firstInstanceDetermined)
            {
                return _isFirstInstance;
            }

            var assembly = Assembly.GetExecutingAssembly();
            bool createdNew;

            // Only the major part joins the name: "18.0" split on '.' gives "18".
            string version = "18.0";
            string[] splitVersion = version.Split('.');
            string majorVersion = splitVersion[0];

            // Check for other instances of this Editor app running
            // Include Version info in the name so new app can run without conflict
            _mutexName = string.Format(CultureInfo.InvariantCulture, NeverTranslateClass.NeverTranslate("Local\\{{{0}}}{{{1}}}{{{2}}}"), assembly.GetType().GUID, assembly.GetName().Name, majorVersion); 
            // initiallyOwned is true, so the creating thread owns the mutex. createdNew is false
            // when another process already made one with this name.
            _mutex = new Mutex(true, _mutexName, out createdNew);

            // The reference is dropped because this thread doesn't own an existing mutex, and
            // Dispose would otherwise call ReleaseMutex on it.
            if (createdNew == false)
            {
                _mutex = null;

                _isFirstInstance = false;
                _firstInstanceDetermined = true;
                return _isFirstInstance;
            }
            else
            {
                _isFirstInstance = true;
            }
           
            _firstInstanceDetermined = true;
            return _isFirstInstance;
        }

        /// <summary>
        /// Releases only a mutex this instance created. ReleaseMutex throws if it is called from a
        /// thread that doesn't own the mutex.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && _mutex != null)
            {
                _mutex.ReleaseMutex();
                _mutex.Close();
                _mutex = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void PassArgsToFirstInstance(string[] args)
        {
            try
            {
                // "." targets the local machine, and the pipe name is the mutex name, so this
                // depends on IsFirstInstance having run.
                NamedPipeClientStream pipeClient =
                    new NamedPipeClientStream(NeverTranslateClass.NeverTranslate("."), _mutexName.ToString(),
                        PipeDirection.Out, PipeOptions.Asynchronous);
                StreamWriter sw = new StreamWriter(pipeClient);
                // Waits up to 200 ms. If no server is listening, the TimeoutException below ends
                // the method quietly.
                pipeClient.Connect(200);

                BringOtherAppToForeground();
                
                foreach (string arg in args)
                {
                    // Empty arguments are skipped. Each argument becomes one line, so an argument
                    // that itself contains a line break arrives as several entries.
                    if (arg.Length > 0)
                    {
                        sw.WriteLine(arg);
                    }
                }
               
                // Closing the writer flushes the buffered text, and closing the client lets the
                // reader's ReadLine return null.
                sw.Close();
                pipeClient.Close();
            }
            catch (TimeoutException)
            {
                // do nothing. if there is no other instance running for some reason, just ignore it silently
            }
            catch (IOException)
            {
              // do nothing
            }
        }

        public void BringOtherAppToForeground()
        {
            Process currentProcess = Process.GetCurrentProcess();
            // A count above one means at least one other process shares this process's name.
            if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
            {
                foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
                {
                    // Get all processes by current process name
                    if (process.Id != currentProcess.Id)
                    {
                        // Get the process that is not the current process
                        User32.SetForegroundWindow(process.MainWindowHandle); // Show other instance of Camtasia
                    }
                }
            }
        }

        public void ReceiveArgsFromOtherInstance()
        {
            try
            {
                // Only one server instance may exist for this name. BeginWaitForConnection returns
                // at once, and the callback later runs on a thread-pool thread.
                NamedPipeServerStream pipeServer =
                    new NamedPipeServerStream(_mutexName.ToString(), PipeDirection.In, 1, PipeTransmissionMode.Message,
                        PipeOptions.Asynchronous);
                pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, pipeServer);
            }
            catch (TimeoutException)
            {
                // do nothing. if there is no other instance running for some reason, just ignore it silently
            }
            catch (IOException)
            {
                // do nothing
            }
            catch
            {
                // ignore arguments passed in from other instance
            }
        }

        /// <summary>
        /// Handles one sender per call, then re-arms the server so later copies can still pass
        /// arguments.
        /// </summary>
        public void WaitForConnectionCallBack(IAsyncResult iar)
        {
            try
            {
                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
                pipeServer.EndWaitForConnection(iar);
                
                StreamReader sr = new StreamReader(pipeServer);

                string line;
                // Reads until the client closes its end.
                while ((line = sr.ReadLine()) != null)
                {
                    transferredArgs.Add(line);
                }

                CommandLineParser parsedArgs = new CommandLineParser();
                parsedArgs.ParseArgs(transferredArgs.ToArray());
                // Invoke marshals execution onto the UI thread and blocks this pool thread until
                // the commands finish.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    argExecutor.ExecuteCommands(parsedArgs);
                });
                
                // Cleared so the next connection starts with an empty list.
                transferredArgs.Clear();
                pipeServer.Close();
                pipeServer = null;

                // The old stream is closed first because the pipe allows only one server instance
                // with this name.
                pipeServer = new NamedPipeServerStream(_mutexName.ToString(), PipeDirection.In, 1,
                    PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, pipeServer);
            }
            catch
            {
                // ignore arguments passed in from other instance
                transferredArgs.Clear();
                (iar.AsyncState as NamedPipeServerStream)?.Close();
                // After any failure, the current stream is closed and a fresh server is started
                // through the same entry point.
                ReceiveArgsFromOtherInstance();
            }
        }
    }

}
