/*
 * Builds a new Audiate downloader window on each Create call. It passes along the URL gate, which
 * is checked for null only once, when the factory is constructed.
 */
using System;
using InteropDependencies.ExternalWebAccess;

namespace WPFCommonFiles.Audiate
{
    public class AudiateDownloaderDisplayerFactory : IAudiateDownloaderDisplayerFactory
    {
        private readonly IUrlLauncherGate _urlLauncherGate;

        public AudiateDownloaderDisplayerFactory(IUrlLauncherGate urlLauncherGate)
        {
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        public IAudiateDownloaderDisplayer Create() => new AudiateDownloaderDisplayer(_urlLauncherGate);
    }
}
