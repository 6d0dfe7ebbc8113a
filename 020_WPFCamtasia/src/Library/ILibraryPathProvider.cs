/*
 * Provides a library file path and a settable export directory for zips.
 */
namespace WPFCamtasia.Library
{
    public interface ILibraryPathProvider
    {
        string FilePath { get; }
        string LibZipExportDirectory { get; set; }
    }
}
