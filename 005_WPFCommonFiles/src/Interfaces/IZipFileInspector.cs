/*
 * Declares one check of a zip file for zip slip.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IZipFileInspector
    {
        bool HasZipSlip(string zipFilePath);
    }
}
