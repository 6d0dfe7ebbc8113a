/*
 * Download status for a canceled download; it only overrides the display text, taken from
 * IDS_Canceled.
 */
using WPFElementsRes.Properties;
using Downloads;

namespace WPFCommonFiles.DownloadAssets
{
    public class CanceledStatusViewModel : RetryableDownloadStatusViewModel
    {
        public CanceledStatusViewModel() { }

        public override string StatusDisplayString => Resources.IDS_Canceled;
    }
}
