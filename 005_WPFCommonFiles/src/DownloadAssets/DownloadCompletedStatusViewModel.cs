/*
 * Base for download status view models whose IsCompleted is always true.
 */
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    public abstract class DownloadCompletedStatusViewModel : DownloadStatusViewModel
	{
        public override bool IsCompleted { get { return true; } }

    }
}
