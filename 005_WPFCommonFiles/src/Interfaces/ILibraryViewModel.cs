using System.Collections.Generic;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Contains methods to create a recording asset
	/// </summary>
	public interface ILibraryViewModel {
		/// <summary>
		/// Create an asset off of selected recinding files
		/// </summary>
		void CreateAssetFromFiles(List<string> mediaFilenames);
		/// <summary>
		/// Loads library content for the given culture code.
		/// </summary>
		void LoadLibrary(string cultureCode);
		bool StartupComplete { get; set; }
		/// <summary>
		/// Imports each given library zip file.
		/// </summary>
		void ImportLibzips(IEnumerable<string> libzipFiles);
	}
}
