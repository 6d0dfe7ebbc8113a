/*
 * Builds log file paths inside the logs folder reported by the program-info gate, and caches each
 * path on first read.
 */
using InteropDependencies.ApplicationInfo;
using System;
using System.Diagnostics;
using System.IO;
using NeverTranslateNS;

namespace WPFCommonFiles.Logging
{
    public class CamtasiaLogPathProvider : ICamtasiaLogPathProvider
    {
        private const string LogExtension = "log";
        private const string AudiateIntegrationLogName = "CamtasiaAudiateEdit." + LogExtension;

        private readonly IProgramInfoGate _programInfoGate;

        /// <summary>
        /// Both fields stay null until their getter first runs; the ??= then fills them, so later
        /// reads skip the gate.
        /// </summary>
        private string _camtasiaLogPath;
        private string _audiateIntegrationLogPath;

        public CamtasiaLogPathProvider(IProgramInfoGate programInfoGate)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        /// <summary>
        /// Named after the running process, so a process named Editor gives Editor.log in the logs
        /// folder.
        /// </summary>
        public string CamtasiaLogPath =>
            _camtasiaLogPath ??= Path.Combine(_programInfoGate.GetObsaDexLocalAppDataLogsPath(),
                                              (Process.GetCurrentProcess().ProcessName + $".{LogExtension}").NeverTranslate());

        /// <summary>
        /// Uses a fixed file name rather than the process name.
        /// </summary>
        public string AudiateIntegrationLogPath =>
            _audiateIntegrationLogPath ??= Path.Combine(_programInfoGate.GetObsaDexLocalAppDataLogsPath(), AudiateIntegrationLogName);
    }
}
