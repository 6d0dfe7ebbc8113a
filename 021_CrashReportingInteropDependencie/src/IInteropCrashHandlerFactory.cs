namespace CrashReportingInteropDependencies
{
	/// <summary>
	/// The interop crash handler creates instances of interop crash handlers.
	/// </summary>
	public interface IInteropCrashHandlerFactory
	{
		/// <summary>
		/// Creates a new instance of an interop crash handler.
		/// </summary>
		/// <returns>An interop crash handler.</returns>
		IInteropCrashHandler Create();
	}
}
