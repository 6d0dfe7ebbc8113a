/*
 * Dialog outcomes; of these, only CancelProduction keeps the displayer from running production.
 */
namespace WPFCommonFiles.DataTypes
{
	public enum TrialWatermarkDlgResult
	{
		CancelProduction = 0,
		ProduceWithoutWatermark = 1,
		ProduceWithWatermark = 2,
	}
}
