namespace CrashReportingInteropDependencies
{
	/// <summary>
	/// The GetCrashFeedback event args.
	/// </summary>
	public class GetCrashFeedbackEventArgs
	{
		/// <summary>
		/// Gets or sets a value indicating whether to send the crash report.
		/// </summary>

		public bool SendCrash { get; set; }

		/// <summary>
		/// Gets or sets the comments to be included in the crash report.
		/// </summary>
		public string Comments { get; set; }
	}
}
