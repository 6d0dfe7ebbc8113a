/*
 * Produces displayers, so callers never construct the window type themselves.
 */
namespace WPFCommonFiles.Audiate
{
    public interface IAudiateDownloaderDisplayerFactory
    {
        IAudiateDownloaderDisplayer Create();
    }
}
