/*
 * Declares proxy file operations keyed by source path: capability and existence checks, start,
 * cancel and delete. Transcode progress comes through an event instead of return values.
 */
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.ProxySource
{
    public interface IProxySourceGate
    {
        bool CanSourceHaveProxyFile(string sourceFilePath);
        bool HasProxyFile(string sourceFilePath);
        void StartCreatingProxyFile(string sourceFilePath);
        void CancelProxyFile(string sourceFilePath);
        void DeleteProxyFile(string sourceFilePath);

        event System.EventHandler<ProxySourceTranscodeProgressEventArgs> ProxySourceTranscodeProgress;
    }
}
