/*
 * Success is the zero value, so a default result reads as success.
 */
namespace WPFCommonFiles.Web;

public enum WebView2RuntimeVerifierResult
{
    Success,
    ErrorRuntimeNotFound,
    ErrorTriedToLoad32BitRuntime
}
