namespace CrashReportingInteropDependencies
{
	/// <summary>
	/// The interop crasher
	/// </summary>
	public interface IInteropCrasher
	{
		/// <summary>
		/// Causes an exception to be thrown in the managed code layer.
		/// This allows for testing the path of a managed crash after interop has been initialized.
		/// </summary>
		void InteropCrash();

		/// <summary>
		/// Causes an exception to be thrown in the native layer.
		/// This path tests generation of a native crash dump.
		/// </summary>
		void NativeCrash();

		/// <summary>
		/// Causes an exception to be thrown in a native non-UI thread.
		/// </summary>
		void NativeWin32ThreadCrash();

		/// <summary>
		/// Causes an exception to be thrown in a native non-UI thread.
		/// This tests a crash in a thread that was not created using _beginthread().
		/// </summary>
		void NativeSTLThreadCrash();
	}
}
