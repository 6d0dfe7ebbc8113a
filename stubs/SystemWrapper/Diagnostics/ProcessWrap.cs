// Stands in for SystemWrapper.Diagnostics.ProcessWrap of the SystemWrapper package (assembly SystemWrapper).
using System.Diagnostics;
using SystemInterface.Diagnostics;

namespace SystemWrapper.Diagnostics
{
    /// <summary>
    /// Hands on to System.Diagnostics.Process. Initialize makes a new process; Start runs it with
    /// the file name, arguments and shell setting of StartInfo.
    /// </summary>
    public class ProcessWrap : IProcess
    {
        private Process _process = new Process();

        public IProcessStartInfo StartInfo { get; set; } = new ProcessStartInfoWrap();

        public void Initialize()
        {
            _process.Dispose();
            _process = new Process();
        }

        public bool Start()
        {
            _process.StartInfo = new ProcessStartInfo
            {
                FileName = StartInfo.FileName,
                Arguments = StartInfo.Arguments,
                UseShellExecute = StartInfo.UseShellExecute
            };
            return _process.Start();
        }
    }
}
