/*
 * Wraps one edit rate as a choice whose display text is a localized label formatted with that
 * rate.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.ProjectEditRate
{
	public class ProjectEditRateChoice
	{
		public ProjectEditRateChoice(double editRate)
		{
			EditRate = editRate;
		}

		public double EditRate { get; }

		public string DisplayString =>
			string.Format(Resources.IDS_EditingRateLabel, EditRate);
	}
}
