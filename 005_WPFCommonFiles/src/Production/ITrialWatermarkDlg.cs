/*
 * Keeps the nullable ShowDialog outcome apart from the TrialWatermarkDlgResult, which GetResult
 * reads.
 */
namespace WPFCommonFiles.Production;

public interface ITrialWatermarkDlg
{
    bool? ShowDialog();

    TrialWatermarkDlgResult GetResult();
}
