/*
 * Supplies a file name string for a library export.
 */
namespace WPFCamtasia.Library
{
    public interface ILibraryExportFilenameGetter
    {
        string GetExportFilename();
    }
}
