/*
 * Event data pairing the edit rate before a change with the one after it, both set by the
 * constructor and still writable.
 */
using System;

namespace WPFCommonFiles.ProjectEditRate
{
	public class ProjectEditRateEventArgs : EventArgs
	{
		public ProjectEditRateEventArgs(double oldEditRate, double newEditRate)
		{
			OldEditRate = oldEditRate;
			NewEditRate = newEditRate;
		}

		public double OldEditRate { get; set; }
		public double NewEditRate { get; set; }
	}
}
