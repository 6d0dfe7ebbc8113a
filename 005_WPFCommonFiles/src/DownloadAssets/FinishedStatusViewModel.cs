/*
 * Completed download status that shows the finished text and reports the asset ready to use.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.DownloadAssets;

public class FinishedStatusViewModel : DownloadCompletedStatusViewModel
{
  public override string StatusDisplayString => Resources.IDS_Finished;
  public override bool ReadyToBeUsed => true;
}
