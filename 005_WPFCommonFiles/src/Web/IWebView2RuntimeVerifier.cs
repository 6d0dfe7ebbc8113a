/*
 * Reports WebView2 runtime availability as a three-way result, not a bool.
 */
namespace WPFCommonFiles.Web;

public interface IWebView2RuntimeVerifier
{
    WebView2RuntimeVerifierResult IsWebView2RuntimeInstalled();
}
