/*
 * Operations shared by all updater states; activation lives in the sync and async subinterfaces,
 * while Deactivate is common.
 */
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater.States;

public interface IUpdaterState
{
    Task CheckForUpdatesAsync();
    void QueueUpdateOnExit(DownloadResult downloadResult);
    void CancelUpdateOnExit();

    void Deactivate();
}
