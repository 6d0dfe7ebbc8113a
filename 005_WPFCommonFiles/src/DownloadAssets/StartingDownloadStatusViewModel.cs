/*
 * Status with fixed download-starting text; every flag keeps the base value of false.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DownloadAssets;

public class StartingDownloadStatusViewModel : DownloadStatusViewModel
{
    public override string StatusDisplayString => Resources.IDS_Download_Starting;
}
