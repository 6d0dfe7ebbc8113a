using InteropDependencies.ExternalWebAccess;
using ObsaDex.ExtensibilityFramework;

namespace WPFCamtasia.Extensibility.Contexts
{
    /// <summary>
    /// Gives features the address that a redirect target of the product's site stands for.
    /// </summary>
    public interface IRedirectUrlContext : IAppContext
    {
        string GetRedirectUrl(UrlLauncherTarget target);
    }
}
