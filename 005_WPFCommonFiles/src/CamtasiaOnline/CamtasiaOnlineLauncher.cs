/*
 * Opens the Camtasia Online page by starting a process on the redirect URL supplied by the URL
 * gate. The injected process is initialized and given start info, then started. Any exception
 * along the way is logged and swallowed, so callers get no failure signal.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.CamtasiaOnline
{
    public class CamtasiaOnlineLauncher : ICamtasiaOnlineLauncher
    {
        private readonly IProcess _process;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IErrorLogger _errorLogger;

        public CamtasiaOnlineLauncher(IProcess process, IUrlLauncherGate urlLauncherGate, IErrorLogger errorLogger)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public void LaunchCamtasiaOnline()
        {
            try
            {
                _process.Initialize();
                _process.StartInfo = new ProcessStartInfoWrap()
                {
                    FileName = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.CamtasiaOnline),
                    UseShellExecute = true
                };
                _process.Start();
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
            }
        }
    }
}
