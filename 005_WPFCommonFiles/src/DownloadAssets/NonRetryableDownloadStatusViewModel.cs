/*
 * Completed status subtype that adds no members; only its type sets it apart from its base.
 */
namespace WPFCommonFiles.DownloadAssets;

public class NonRetryableDownloadStatusViewModel : DownloadCompletedStatusViewModel
{
}
