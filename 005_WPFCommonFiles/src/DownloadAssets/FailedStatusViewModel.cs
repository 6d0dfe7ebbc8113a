/*
 * Download status for a failed download; it only overrides the display text, taken from
 * IDS_Failed.
 */
using WPFElementsRes.Properties;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    public class FailedStatusViewModel : RetryableDownloadStatusViewModel
    {
        public FailedStatusViewModel() { }

        public override string StatusDisplayString => Resources.IDS_Failed;
    }
}
