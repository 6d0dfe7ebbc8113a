/*
 * CancelProduction is the zero value, so an unset TrialWatermarkDlgResult means cancel.
 */
namespace WPFCommonFiles.Production;

public enum TrialWatermarkDlgResult
{
    CancelProduction,
    ProduceWithoutWatermark,
    ProduceWithWatermark
}
