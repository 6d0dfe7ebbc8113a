namespace WPFCommonFiles.Updater
{
	/// <summary>Represents the state of the updater.</summary>
	public enum UpdaterState
	{
		/// <summary>The update system is disabled due to a FF Switch, EditionConstants, or other condition.</summary>
		Disabled,

		/// <summary>The update system is idle.</summary>
		Idle,

		/// <summary>The update system is checking for updates.</summary>
		Checking,

		/// <summary>The update system is actively downloading an update.</summary>
		Downloading,

		/// <summary>The update has been downloaded and is ready to install after Camtasia restarts.</summary>
		ReadyToInstall
	}
}
