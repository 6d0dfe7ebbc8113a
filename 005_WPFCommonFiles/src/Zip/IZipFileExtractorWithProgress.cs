using System;
using System.Threading.Tasks;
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

		/// <summary>
		/// Extracts the archive file into the directory, reporting up to allocatedProgress.
		/// </summary>
		Task ExtractToDirectoryAsync(string sourceArchiveFileName, string destinationDirectory, IProgress<double> progress, double allocatedProgress);
	}
}
