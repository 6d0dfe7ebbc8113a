namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This interface defines a method to launch our Snagit recorder.
	/// </summary>
	public interface IStartupRecorderLauncher {
		/// <summary>
		/// Starts up the Snagit recorder with the path given by the caller.
		/// </summary>
		/// <param name="recorderPath">The path to the Snagit recorder executable.</param>
		/// <returns>True if the call succeded.</returns>
		/// <remarks>
		/// The recorder's settings will be automatically set to World Mode and will
		/// not be restored to their original values after the WMR spawns so that the user's
		/// next startup of the Snagit recorder will return them to Camtasia mode again.
		/// </remarks>
		bool LaunchRecorder(string recorderPath);
	}
}
