/*
 * Marks an in-progress download: IsDownloading is true, while the text and other flags keep the
 * base defaults.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DownloadAssets;

public class DownloadingStatusViewModel : DownloadStatusViewModel
{
  public override bool IsDownloading => true;
}
