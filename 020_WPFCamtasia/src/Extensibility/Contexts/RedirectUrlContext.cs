using System;
using InteropDependencies.ExternalWebAccess;

namespace WPFCamtasia.Extensibility.Contexts
{
    /// <summary>
    /// Gives features the engine's web address for a target.
    /// </summary>
    public class RedirectUrlContext : IRedirectUrlContext
    {
        private readonly IUrlLauncherGate _urlLauncherGate;

        public RedirectUrlContext(IUrlLauncherGate urlLauncherGate)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        public string GetRedirectUrl(UrlLauncherTarget target)
        {
            return _urlLauncherGate.GetRedirectUrl(target);
        }
    }
}
