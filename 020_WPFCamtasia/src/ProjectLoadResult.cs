namespace WPFCamtasia
{
	/// <summary>
	/// Outcome of trying to load a project.
	/// </summary>
	public enum ProjectLoadResult
	{
		/// <summary>
		/// The project loaded successfully.
		/// </summary>
		Success,

		/// <summary>
		/// The user canceled the process, typically while asking for a project to load.
		/// </summary>
		Canceled,

		/// <summary>
		/// Something interfered with the application from loading a project.
		/// </summary>
		CouldNotStart,
	}
}
