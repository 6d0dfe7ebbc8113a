/*
 * Base for download status view models: every flag defaults to false and the status text to empty,
 * so subclasses override only what differs.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.DownloadAssets;

public abstract class DownloadStatusViewModel : ViewModelBase
{
    public virtual bool ReadyToBeUsed { get => false; }
    public virtual bool IsCompleted { get => false; }
    public virtual bool IsDownloading { get => false; }
    public virtual string StatusDisplayString { get; set; } = string.Empty;
}
