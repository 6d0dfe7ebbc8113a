/*
 * Modal dialog contract: the displayer calls ShowDialog, then reads GetResult.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
	public interface ITrialWatermarkDlg
	{
		bool? ShowDialog();
		TrialWatermarkDlgResult GetResult();
	}
}
