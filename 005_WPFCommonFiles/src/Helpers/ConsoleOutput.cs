/*
 * Writes lines to the console of the process that launched the application. It attaches to that
 * parent console on the first write, then uses standard console output.
 */
using System;
using System.Runtime.InteropServices;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Helpers
{
    public class ConsoleOutput : IConsoleOutput
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AttachConsole(int dwProcessId);
        private const Int32 ATTACH_PARENT_PROCESS = -1;
        private bool _attachedToConsole = false;

        private void AttachToConsoleIfNeeded()
        {
            if (_attachedToConsole)
            {
                return;
            }

            // The result is ignored and the flag is set either way, so a failed attach is never
            // retried and later writes go wherever Console.Out points.
            AttachConsole(ATTACH_PARENT_PROCESS);
            _attachedToConsole = true;
        }

        public void Write(string text)
        {
            AttachToConsoleIfNeeded();

            System.Console.WriteLine(text);
        }
    }
}
