/*
 * Status that only replaces the text with the processing resource; every flag stays false.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DownloadAssets;

public class ProcessingStatusViewModel : DownloadStatusViewModel
{
  public override string StatusDisplayString => Resources.IDS_Processing;
}
