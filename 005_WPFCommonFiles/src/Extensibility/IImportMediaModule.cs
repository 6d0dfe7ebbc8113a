using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility {
	/// <summary>
	/// IFeatureModule instances can implement this interface to be notified when a user imports certain types of files.
	/// </summary>
	public interface IImportMediaModule: IFeatureModule {
		/// <summary>
		/// Gets a dictionary of supported extensions that will trigger a call to HandleFiles.
		/// Keys are the categories that appear to the user in a 'type of file' dropdown that is seen
		/// in a FileOpen dialog.
		/// Values are semi-colon delimited extensions; this example shows extensions *.ext1 and *.ext2 will be imported by this plugin:
		///    return new [] { { "File Type Name", "ext1;ext2" } };
		/// </summary>
		Dictionary<string, string> SupportedFileTypesByCategory { get; }

		/// <summary>Gets a value indicating whether media files can be imported directly onto the timeline (Camtasia)
		/// or must always be imported onto an asset shelf (Snagit) </summary>
		bool SupportedDirectlyOnTimeline { get; }

		/// <summary>
		/// Called when a user imports files whose extensions are supported by the plugin.
		/// The paths to the files may be modified by setting the parameter, if desired.  Note that imported files
		/// that contain no files (filePaths array is 0 length) will cause this method to never be called.
		/// </summary>
		void HandleFiles(ref string[] filePaths);
	}
}
