/*
 * Zips a directory into an archive file, either synchronously or as a Task, with optional double
 * progress reporting, and computes a file's path relative to a source directory.
 */
using System;
using System.Threading.Tasks;
using SystemInterface.IO;

namespace SharedManagedTypes.Zip {
	public interface IFileZipper {
		void CreateFromDirectory(IDirectoryInfo directoryInfo, string destinationArchiveFileName, IProgress<double> progress = null);
		Task CreateFromDirectoryAsync(IDirectoryInfo directoryInfo, string destinationArchiveFileName, IProgress<double> progress = null);
		string GetRelativePath(string filename, string sourceDirectoryName);
	}
}
