using SystemInterface.IO.Compression;

namespace SharedManagedTypes.Zip {
	/// <summary>
	/// Extracts an archive into a directory, reporting progress through the partial reporter.
	/// </summary>
	public interface IZipFileExtractorWithProgress {
		void ExtractToDirectory(
			IZipArchive source,
			string destinationDirectory,
			IPartialProgressReporter partialProgressReporter);
	}
}
