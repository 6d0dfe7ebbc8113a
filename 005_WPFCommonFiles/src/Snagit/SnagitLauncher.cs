/*
 * Finds and starts the external image editor. Its install location comes from the app registered
 * for a custom URL protocol scheme, and the capture executable is expected in the same directory.
 * LaunchSnagitEditorWithURLProtocol hands a protocol URL to the shell. LaunchSnagit starts the
 * capture executable directly and then minimizes the app's windows. If the editor is not found,
 * either path opens the product website instead. A launch exception shows a failure dialog and
 * logs the exception, and is not rethrown.
 */
using System;
using SystemInterface.IO;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using InteropDependencies.ExternalWebAccess;
using SystemInterface.Diagnostics;
using WPFCommonFiles.CamtasiaHome;
using WPFCommonFiles.Protocol;
using SystemWrapper.Diagnostics;

namespace WPFCommonFiles.Snagit
{
    public class SnagitLauncher : ISnagitLauncher
    {
        /// <summary>
        /// This scheme must match the one used in the session URLs, because both the install check
        /// and the path lookup ask the registry about it.
        /// </summary>
        private const string ProtocolScheme = "obsadexsnagit";
        private const string SnagitCaptureName = "SnagitCapture.exe";

        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        private readonly IProcess _process;

        private readonly IUrlLauncherGate _urlLauncherGate;

        private readonly IErrorLogger _errorLogger;
        
        private readonly IFile _file;

        private readonly ILaunchFailureDialogDisplayer _launchFailureDialogDisplayer;

        private readonly IProtocolAppFinder _registryProtocolAppFinder;

        public SnagitLauncher(IProcess process, IUrlLauncherGate urlLauncherGate, IErrorLogger errorLogger, ILaunchFailureDialogDisplayer launchFailureDialogDisplayer, IFile file, IApplicationMainWindowWrapper applicationMainWindowWrapper, IProtocolAppFinder registryProtocolAppFinder)
        {
            _process = process ?? throw new ArgumentNullException(nameof(process));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _launchFailureDialogDisplayer = launchFailureDialogDisplayer ?? throw new ArgumentNullException(nameof(launchFailureDialogDisplayer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _registryProtocolAppFinder = registryProtocolAppFinder ?? throw new ArgumentNullException(nameof(registryProtocolAppFinder));
        }

        private string GetSnagitCapturePath()
        {
            // The registered handler's executable path only serves as an anchor. The capture
            // executable is looked for in that handler's directory.
            var appPath = _registryProtocolAppFinder.GetAppPath(ProtocolScheme);
            if (!string.IsNullOrEmpty(appPath))
            {
                // For example, a handler at "C:\Apps\Editor\Editor.exe" gives "C:\Apps\Editor\"
                // followed by SnagitCaptureName.
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(appPath), SnagitCaptureName);
            }
            // An empty path means no handler is registered. IsSnagitInstalled then relies on
            // IFile.Exists to report that path as missing.
            return string.Empty;
        }

        public bool IsSnagitInstalled()
        {
            return _file.Exists(GetSnagitCapturePath());
        }

        public bool LaunchSnagitEditorWithURLProtocol(string urlString)
        {
            // This checks the protocol registration, not the capture executable, so it can
            // disagree with IsSnagitInstalled.
            if (!_registryProtocolAppFinder.IsAppForProtocolInstalled(ProtocolScheme))
            {
                _urlLauncherGate.LaunchSnagitWebsite();
                // Returning false tells callers that no session was started, even though the
                // website was opened.
                return false;
            }

            try
            {
                // The shared _process wrapper is initialized again before each launch, and then
                // its StartInfo is replaced.
                _process.Initialize();
                _process.StartInfo = new ProcessStartInfoWrap
                {
                    FileName = urlString,
                    UseShellExecute = true
                };
                _process.Start();
            }
            catch (Exception exception)
            {
                _launchFailureDialogDisplayer.DisplaySnagitLaunchFailure();
                _errorLogger.LogException(exception);
                return false;
            }

            // True only means that the shell accepted the URL, not that the editor opened the
            // file.
            return true;
        }

        public void LaunchSnagit()
        {
            try
            {
                if (!IsSnagitInstalled())
                {
                    _urlLauncherGate.LaunchSnagitWebsite();
                }
                else
                {
                    var snagitCapturePath = GetSnagitCapturePath();
                    _process.Initialize();
                    _process.StartInfo = new ProcessStartInfoWrap
                    {
                        FileName = snagitCapturePath,
                        UseShellExecute = true
                    };
                    _process.Start();
                    // The windows are minimized only after Start returns without an exception, so
                    // a failed launch leaves them as they were.
                    _applicationMainWindowWrapper.MinimizeAllWindows();
                }
            }
            catch (Exception exception)
            {
                // An exception from the install check, from the start, or from minimizing lands
                // here alike.
                _launchFailureDialogDisplayer.DisplaySnagitLaunchFailure();
                _errorLogger.LogException(exception);
            }
        }
    }
}
