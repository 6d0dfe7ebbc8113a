/*
 * Abstraction for showing the downloader without depending on the window type.
 */
namespace WPFCommonFiles.Audiate
{
    public interface IAudiateDownloaderDisplayer
    {
        void Display();
    }
}
