/*
 * Declares a single parameterless Track call with no result.
 */
namespace WPFCommonFiles.ProxySource;

public interface IProxyAnalytics
{
    void Track();
}
