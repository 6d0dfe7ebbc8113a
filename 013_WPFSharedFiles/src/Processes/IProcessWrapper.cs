/*
 * Disposable view of a process that exposes its id, name, file name and version info.
 */
using System;

using SystemInterface.Diagnostics;

namespace WPFSharedFiles.Processes
{
    public interface IProcessWrapper : IDisposable
    {
        int Id { get; }
        string ProcessName { get; }
        string FileName { get; }
        IFileVersionInfo FileVersionInfo { get; }
    }
}
