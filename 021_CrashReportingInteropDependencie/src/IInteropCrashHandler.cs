namespace CrashReportingInteropDependencies
{
	using System;

	/// <summary>
	/// The interop crash handler configures the crash handling for interop services.
	/// The interop crash handler initializes the google breakpad crash handling library:
	/// https://chromium.googlesource.com/breakpad/breakpad/+/master/README.md
	/// </summary>
	public interface IInteropCrashHandler : IDisposable
	{
		/// <summary>
		/// The event that is invoked just before a crash dump is collected.
		/// </summary>
		event EventHandler<GetCrashFeedbackEventArgs> GetCrashFeedback;

		/// <summary>
		/// Initializes google breakpad to generate crash dumps.
		/// </summary>
		/// <param name="nativeCrashDirectory">The target directory for crash information.</param>
		/// <param name="submissionToken">The optional submission token for bug filing.</param>
		void Initialize(string nativeCrashDirectory, string submissionToken);

		/// <summary>
		/// Prevent calling the GetCrashFeedback event and the standard reporting mechanism from handling the next dump.
		/// </summary>
		/// <remarks>
		/// This method is useful while hanlding bad crashes that can not be automatically uploaded.
		/// </remarks>
		void PreventNextDump();
	}
}
