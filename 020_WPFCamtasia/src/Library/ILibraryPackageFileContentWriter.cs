/*
 * Writes package contents to a file path with a library version.
 */
namespace WPFCamtasia.Library
{
	public interface ILibraryPackageFileContentWriter
	{
		void WritePackageFileContents(string filePath, string libraryVersion);
	}
}
