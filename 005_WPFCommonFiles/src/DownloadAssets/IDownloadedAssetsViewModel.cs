/*
 * Bindable members of a downloads list: texts for the empty state and the browse link, and
 * commands for toggle, browse, cancel, locate and retry. ShowDownloadList is the only settable
 * member.
 */
using System.Windows.Input;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.DownloadAssets;

public interface IDownloadedAssetsViewModel
{
    string DownloadsEmptyText { get; }
    string BrowseMoreAssetsText { get; }
    ICommand DownloadListToggledCommand { get; }
    ICommand BrowseMoreAssetsCommand { get; }
    ICommand CancelDownloadCommand { get; }
    ICommand LocateDownloadedContentCommand { get; }
    ICommand RetryDownloadCommand { get; }
    bool AnyDownloadsInProgress { get; }
    bool ShowDownloadList { get; set; }
}
