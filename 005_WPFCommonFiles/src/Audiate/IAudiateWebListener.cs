/*
 * A callback that lets web content ask its host window to close.
 */
namespace WPFCommonFiles.Audiate
{
    public interface IAudiateWebListener
    {
        void AudiateWebBrowserClose();
    }
}
