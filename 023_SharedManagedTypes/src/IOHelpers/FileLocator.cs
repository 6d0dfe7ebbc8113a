/*
 * Opens Windows Explorer with a given file selected, starting it through an injected process
 * abstraction; any failure to start is swallowed.
 */
using System;
using System.Globalization;
using NeverTranslateNS;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;

namespace SharedManagedTypes.IOHelpers
{
    public class FileLocator : IFileLocator
    {
        private const string _explorer = "explorer.exe";
        /// <summary>
        /// Explorer's select switch. The path is wrapped in quotes so a path containing spaces
        /// stays one argument.
        /// </summary>
        private const string _selectFileInExplorerArg = "/select,\"{0}\"";
        private readonly IProcess _process;

        public FileLocator(IProcess process)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
        }

        public void LocateFile(string filePath)
        {
            try
            {
                _process.Initialize();
                // Invariant culture keeps the argument formatting independent of the user's
                // locale.
                _process.StartInfo = new ProcessStartInfoWrap
                {
                    Arguments = String.Format(CultureInfo.InvariantCulture, _selectFileInExplorerArg, filePath),
                    FileName = _explorer,
                    UseShellExecute = true
                };
                _process.Start();
            }
            catch { }
        }
    }
}
