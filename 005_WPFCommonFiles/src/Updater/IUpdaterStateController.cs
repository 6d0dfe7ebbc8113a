/*
 * One Switch call per state; checking and downloading are asynchronous, and the downloading, ready
 * and installing states take a Version plus the response or download result they use.
 */
using System;
using System.Threading.Tasks;
using TorroTro;

namespace WPFCommonFiles.Updater;

public interface IUpdaterStateController
{
    Task SwitchToCheckingStateAsync();
    void SwitchToDisabledState();
    Task SwitchToDownloadingStateAsync(Version updateVersion, UpdateResponse updateResponse);
    void SwitchToIdleState();
    void SwitchToReadyToInstallState(Version updateVersion, DownloadResult downloadResult);
    void SwitchToInstallingUpdateState(Version queuedVersion, DownloadResult queuedUpdate);
}
