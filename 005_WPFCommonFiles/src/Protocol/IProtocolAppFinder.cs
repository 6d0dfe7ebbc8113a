/*
 * For a protocol scheme, reports whether an app is installed and returns its path.
 */
namespace WPFCommonFiles.Protocol;

public interface IProtocolAppFinder
{
    bool IsAppForProtocolInstalled(string protocolScheme);

    string GetAppPath(string protocolScheme);
}
