/*
 * Records counts and success or failure messages for update checks and downloads, plus the Ring
 * chosen at startup or changed later.
 */
using TorroTro;

namespace WPFCommonFiles.Updater;

public interface IUpdaterAnalyticsTracker
{
    void CheckForUpdateCount();
    void CheckForUpdateSucceeded(string msg);
    void CheckForUpdateFailed(string msg);

    void DownloadUpdateCount();
    void DownloadUpdateSucceeded(string msg);
    void DownloadUpdateFailed(string msg);

    void StartupUpdateRingChoice(Ring ring);

    void UpdateRingChange(Ring ring);
}
