/*
 * Declares Initialize, an asynchronous update check, and queuing or cancelling a DownloadResult
 * for exit; state changes are raised through UpdaterStateChanged.
 */
using System;
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater;

public interface ICamtasiaUpdateService
{
    event EventHandler<UpdaterStateChangedEventArgs> UpdaterStateChanged;

    void Initialize();
    Task CheckForUpdatesAsync();
    void QueueUpdateOnExit(DownloadResult downloadResult);
    void CancelUpdateOnExit();
}
