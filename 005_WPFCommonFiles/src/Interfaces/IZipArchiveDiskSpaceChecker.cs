namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Checks whether there is enough disk space to unzip a zip archive.
	/// </summary>
	public interface IZipArchiveDiskSpaceChecker {
		/// <summary>
		/// Checks whether enough free disk space is available to unzip <paramref name="zipArchiveFileName"/> at
		/// <paramref name="destinationPath"/>. If the there is enough disk space to unzip the archive.
		/// </summary>
		/// <remarks>
		/// Enough space is defined as enough space to fit the uncompressed archive and the same amount again
		/// since the uncompressed files still exist in memory while unzipping the archive.
		/// </remarks>
		/// <param name="zipArchiveFileName">Full path name of the zip archive</param>
		/// <param name="destinationPath">Directory name where the zip archive will be unzipped</param>
		/// <returns>true if enough space is available to unzip the archive</returns>
		bool HasEnoughDiskSpaceToUnzipArchive(string zipArchiveFileName, string destinationPath);
	}
}
