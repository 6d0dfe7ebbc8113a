/*
 * Hides process launching behind IProcessWrapper, so callers depend on the interface while
 * ProcessWrapper forwards to Process.Start.
 */
using Prism.Ioc;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace WPFSharedFiles
{
    [ExcludeFromCodeCoverage]
    public class ProcessWrapper : IProcessWrapper
    {
        public void Start(ProcessStartInfo processStartInfo)
        {
            // The returned Process is discarded, so callers cannot wait for or inspect the started
            // process.
            System.Diagnostics.Process.Start(processStartInfo);
        }
    }

    public interface IProcessWrapper
    {
        void Start(ProcessStartInfo processStartInfo);
    }
}
