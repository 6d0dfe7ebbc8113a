/*
 * Declares a plain launch, a launch by URL string that returns a bool, and an installed check.
 */
namespace WPFCommonFiles.Snagit;

public interface ISnagitLauncher
{
    void LaunchSnagit();

    bool LaunchSnagitEditorWithURLProtocol(string urlString);
    bool IsSnagitInstalled();
}
