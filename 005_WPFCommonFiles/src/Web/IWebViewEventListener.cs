/*
 * Three parameterless callbacks: connection failure, missing content and window close request.
 */
namespace WPFCommonFiles.Web;

public interface IWebViewEventListener
{
    void ConnectionFailed();

    void ContentNotFound();

    void WindowCloseRequested();
}
