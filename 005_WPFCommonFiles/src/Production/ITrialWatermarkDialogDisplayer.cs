/*
 * Declares one call that shows a dialog and returns a TrialWatermarkDlgResult.
 */
namespace WPFCommonFiles.Production;

public interface ITrialWatermarkDialogDisplayer
{
    TrialWatermarkDlgResult ShowDialog();
}
