/*
 * Exposes the current UpdaterStateViewModelBase for the banner.
 */
namespace WPFCommonFiles.Updater;

public interface IUpdaterBannerViewModel
{
    UpdaterStateViewModelBase UpdaterStateVM { get; }
}
