using System;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonFiles.Interfaces;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Help app context is responsible for making sure that we launch help related to the current
    /// context of the system.
    /// </summary>
    public class HelpAppContext : IHelpAppContext
    {
        private readonly IUrlLauncherGate _urlLauncherGate;

        /// <summary>
        /// Rejects a null launcher at construction so LaunchOnlineHelp never dereferences null.
        /// </summary>
        public HelpAppContext(IUrlLauncherGate urlLauncherGate)
        {
            if (urlLauncherGate == null)
            {
                throw new ArgumentNullException("urlLauncherGate");
            }

            _urlLauncherGate = urlLauncherGate;
        }

        /// <summary>
        /// Passes the redirect target unchanged; this class does no checking of it.
        /// </summary>
        public void LaunchOnlineHelp(string redirectTarget)
        {
            _urlLauncherGate.LaunchOnlineHelp(redirectTarget);
        }
    }
}
