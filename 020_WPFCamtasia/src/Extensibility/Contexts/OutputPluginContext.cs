/*
 * Supplies output plugins with facts about the host: the main window handle, product names, the
 * server environment as a string, per-plugin preference folders, and analytics for selected plugin
 * events. The constructor reads the output-preferences path from the program info gate and creates
 * that folder at once. The folder methods create subfolders beneath it on demand.
 */
using System;
using System.IO;
using System.Windows;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.DevStageLive;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFSharedFiles;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCamtasia.Extensibility.Contexts
{
    public class OutputPluginContext : IPluginContext
    {
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly IAnalyticsGate _analyticsGate;
        private readonly string _preferencesDirectory;

        public OutputPluginContext(
            IHardDriveStorage hardDriveStorage,
            IProgramInfoGate programInfoGate,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IServerEnvironmentManager serverEnvironmentManager,
            IAnalyticsGate analyticsGate)
        {
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException("hardDriveStorage");
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException("applicationMainWindowWrapper");
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException("serverEnvironmentManager");
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException("analyticsGate");

            // The gate is only read here and is not kept.
            IProgramInfoGate programInfo = programInfoGate ?? throw new ArgumentNullException("programInfoGate");
            _preferencesDirectory = programInfo.GetTSCOutputPrefsAppDataPath();
            _hardDriveStorage.CreateNewFolder(_preferencesDirectory);
        }

        #region IPluginContext Methods

        /// <summary>
        /// Handle of the main window, taken from the wrapper and handed to plugins as their parent.
        /// </summary>
        public IntPtr GetParentWindowHwnd()
        {
            return _applicationMainWindowWrapper.Hwnd;
        }

        /// <summary>
        /// A fixed lowercase identifier, separate from the string GetProductDisplayName returns.
        /// </summary>
        public string GetProductName()
        {
            return "camtasiastudio";
        }

        public string GetServerEnvironment()
        {
            // Dev and stage map to their own names, while live and any other value give "live".
            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Dev)
            {
                return NeverTranslateClass.NeverTranslate("dev");
            }

            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Stage)
            {
                return NeverTranslateClass.NeverTranslate("stage");
            }

            if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.U1Live)
            {
                return NeverTranslateClass.NeverTranslate("live");
            }

            return NeverTranslateClass.NeverTranslate("live");
        }

        public string GetPreferencesDirectory(string pluginId)
        {
            // The folder is created on every call before its path is returned. For base P, plugin
            // X and module m the result is P\X\m, with P\X created first by the one-argument
            // overload.
            _hardDriveStorage.CreateFolderUnderDir(pluginId, _preferencesDirectory);

            return Path.Combine(_preferencesDirectory, pluginId);
        }

        public string GetPreferencesDirectory(string pluginId, string moduleId)
        {
            string pluginDirectory = GetPreferencesDirectory(pluginId);
            _hardDriveStorage.CreateFolderUnderDir(moduleId, pluginDirectory);

            return Path.Combine(pluginDirectory, moduleId);
        }

        public void TrackPluginEvent(string pluginId, int eventId)
        {
            // Only this plugin id is tracked. Event 0 logs a file-open failure and event 3 an
            // upload failure under the output category, and every other id or event is ignored.
            string youTubePluginId = NeverTranslateClass.NeverTranslate("{6E6C4775-267C-4656-A71C-01F7AD07F1FC}");
            if (pluginId == youTubePluginId)
            {
                switch (eventId)
                {
                    case 0:
                        _analyticsGate.Track(AnalyticsCategoryTypes.Output, AnalyticsEventTypes.YouTubeFileOpenFailure);
                        break;
                    case 3:
                        _analyticsGate.Track(AnalyticsCategoryTypes.Output, AnalyticsEventTypes.YouTubeUploadFailure);
                        break;
                }
            }
        }

        public string GetProductDisplayName()
        {
            return "Camtasia Editor";
        }

        /// <summary>
        /// Fixed at true for every plugin.
        /// </summary>
        public bool UseExportTerminology
        {
            get { return true; }
        }

        #endregion IPluginContext Methods
    }
}
