using System;

namespace WPFCommonFiles.ProjectEditRate
{
	/// <summary>
	/// Provides data for the ProjectEditRateChanged event.
	/// </summary>
	public class ProjectEditRateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the value for the project edit rate.
		/// </summary>
		public double EditRate { get; set; }
	}
}
