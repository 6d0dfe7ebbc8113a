/*
 * Gathers diagnostic files into a freshly emptied support folder under the program's local
 * application-data path when the integration gate raises CopyActiveSessionDataForSupport. The
 * handler recreates that folder and copies three things into it: the open project file, the *.log
 * files from the logs folder under roaming ApplicationData, and the session map. It then parses
 * the map and copies each active session's project data into a subfolder named after the session
 * id. All file and directory access goes through the injected IFile, IDirectory and stream-reader
 * wrappers. Any exception stops the remaining steps and is logged instead of being thrown back to
 * the code that raised the event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.AudiateIntegration;
using Newtonsoft.Json.Linq;
using SystemInterface.IO;

namespace WPFCommonFiles.Audiate
{
    public class AudiateSupportCopier
    {
        /// <summary>
        /// Combined with the local application-data path; the folder this names is deleted and
        /// rebuilt on every collection.
        /// </summary>
        public const string AudiateSupportFolder = "SupportFiles\\Audiate";
        public const string AudiateSessionMapFileName = "sessionMap.json";
        public const string AudiateProjectDataFolderName = "Project Data";
        public const string AudiateLogsFolder = "logs";
        public const string AudiateLogExtFilter = "*.log";
        public const string AudiateJsonExt = ".json";
        public const string AudiateJsonExtFilter = "*.json";
        public const string AudiateProjectExt = ".audiate";
        public const string AudiateProjectExtFilter = "*.audiate";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>Built for auto-instantiation to work cleanly; any changes here
        /// involving instantiation or use need to be clearly communicated to the team</remarks>
        public AudiateSupportCopier(IAudiateIntegrationGate audiateIntegrationGate, IProgramInfoGate programInfoGate, 
                                      IEditorInterop editorInterop, IAudiateIntegrationLogger audiateIntegrationLogger, 
                                      IFile fileWrap, IDirectory directoryWrap, IStreamReaderFactory streamReaderFactory)
        {
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _audiateIntegrationLogger = audiateIntegrationLogger ?? throw new ArgumentNullException(nameof(audiateIntegrationLogger));
            _fileWrap = fileWrap ?? throw new ArgumentNullException(nameof(fileWrap));
            _directoryWrap = directoryWrap ?? throw new ArgumentNullException(nameof(directoryWrap));
            _streamReaderFactory = streamReaderFactory ?? throw new ArgumentNullException(nameof(streamReaderFactory));
            // The handler is private and is reached only through this subscription, so creating an
            // instance is enough to enable the copy.
            _audiateIntegrationGate.CopyActiveSessionDataForSupport += OnCopyActiveSessionDataForSupport;
        }

        private void OnCopyActiveSessionDataForSupport(object sender, CopyActiveSessionDataForSupportEventArgs eventArgs)
        {
            try
            {
                var camtasiaLocalAppData = _programInfoGate.GetCamtasiaStudioLocalAppDataPath();
                var destinationFolder = Path.Combine(camtasiaLocalAppData, AudiateSupportFolder);
                if (_directoryWrap.Exists(destinationFolder))
                {
                    // A recursive delete clears output from any earlier collection, so logs or
                    // sessions that are no longer active do not mix with the new set.
                    _directoryWrap.Delete(destinationFolder, true);
                }

                _directoryWrap.CreateDirectory(destinationFolder);


                // Copy the .camproj file to the destination folder
                var projectPath = _editorInterop.GetProjectFilePath();
                // A blank path or a missing file skips this copy without failing the rest of the
                // collection.
                if (!string.IsNullOrWhiteSpace(projectPath) && _fileWrap.Exists(projectPath))
                {
                    _fileWrap.Copy(projectPath, Path.Combine(destinationFolder, Path.GetFileName(projectPath)), true);
                }

                // Copy the audiate logs folder contents to the destination folder
                var audiateLogsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Audiate", AudiateLogsFolder);
                if (_directoryWrap.Exists(audiateLogsFolder))
                {
                    // Each matching log is copied flat into the destination folder, with overwrite
                    // enabled.
                    var audiateLogs = _directoryWrap.GetFiles(audiateLogsFolder, AudiateLogExtFilter);
                    foreach (var log in audiateLogs)
                    {
                        _fileWrap.Copy(log, Path.Combine(destinationFolder, Path.GetFileName(log)), true);
                    }
                }

                // The session map is read from the local application-data folder itself, not from
                // the support folder; without it, no per-session data is copied.
                var sessionMapPath = Path.Combine(camtasiaLocalAppData, AudiateSessionMapFileName);
                if (_fileWrap.Exists(sessionMapPath))
                {
                    // Copy the sessionMap.json file to the destination folder
                    _fileWrap.Copy(sessionMapPath, Path.Combine(destinationFolder, Path.GetFileName(sessionMapPath)), true);

                    // Parse the sessionMap.json to find the relevant project data
                    ParseAndCopySessionData(sessionMapPath, eventArgs.SessionIDs, destinationFolder);
                }
            }
            catch (Exception e)
            {
                _audiateIntegrationLogger.LogException(e);
            }
        }
        
        /// <summary>
        /// Map keys are session ids and values are file paths. Ids from the event that are missing
        /// from the map, or that map to a blank path, are skipped. A session folder is created only
        /// after both checks pass but before the extension is tested, so a path with any extension
        /// other than .json or .audiate leaves an empty session folder.
        /// </summary>
        private void ParseAndCopySessionData(string sessionMapFilePath, IEnumerable<string> activeSessionIds, string destinationDirectory)
        {
            var activeSessionIdsMap = ParseSessionMap(sessionMapFilePath);

            // An empty map ends the work early, so no session folders are created.
            if (activeSessionIdsMap is null || !activeSessionIdsMap.Any())
            {
                // No data to copy
                return;
            }

            foreach (var sessionId in activeSessionIds)
            {
                // Skip if audiate is deleted but the camproj is still open
                if (!activeSessionIdsMap.ContainsKey(sessionId))
                {
                    continue;
                }

                var audiateProjectPath = activeSessionIdsMap[sessionId];
                if (string.IsNullOrWhiteSpace(audiateProjectPath))
                {
                    continue;
                }

                // Create a session folder in the destination directory
                var sessionFolder = Path.Combine(destinationDirectory, sessionId);
                _directoryWrap.CreateDirectory(sessionFolder);

                // GetParent runs for every mapped path, before the extension is known.
                var audiateProjectFolder = _directoryWrap.GetParent(audiateProjectPath).FullName;

                // Session folder map points to the .json file in Project Data folder in the audiate project folder
                if (Path.GetExtension(audiateProjectPath).Equals(AudiateJsonExt, StringComparison.OrdinalIgnoreCase))
                {
                    // Worked example: for a value of C:\P\Proj\Project Data\s.json,
                    // audiateProjectFolder is C:\P\Proj\Project Data, and its parent C:\P\Proj is
                    // the directory copied from.
                    CopyAudiateProjectData(_directoryWrap.GetParent(audiateProjectFolder).FullName, sessionFolder);
                }
                // Session folder map points to the .audiate folder
                else if (Path.GetExtension(audiateProjectPath).Equals(AudiateProjectExt, StringComparison.OrdinalIgnoreCase))
                {
                    // Worked example: for C:\P\Proj\a.audiate the parent is C:\P\Proj, the same
                    // directory the .json case reaches by going up two levels.
                    CopyAudiateProjectData(_directoryWrap.GetParent(audiateProjectPath).FullName, sessionFolder);
                }
            }
        }

        /// <summary>
        /// Files from the project directory and from its Project Data folder all land flat in one
        /// session folder, so a later copy with the same file name overwrites an earlier one.
        /// </summary>
        private void CopyAudiateProjectData(string audiateProjectDirectory, string destinationDirectory)
        {
            // Copy the audiate project folder contents to this directory
            var audiateProjectFile = _directoryWrap.GetFiles(audiateProjectDirectory, AudiateProjectExtFilter).FirstOrDefault();
            // When several *.audiate files exist, only the first one returned by GetFiles is
            // copied.
            if (_fileWrap.Exists(audiateProjectFile))
            {
                _fileWrap.Copy(audiateProjectFile, Path.Combine(destinationDirectory, Path.GetFileName(audiateProjectFile)), true);
            }

            // Copy the Project Data folder json files to the destination folder
            var audiateProjectDataPath = Path.Combine(audiateProjectDirectory, AudiateProjectDataFolderName);
            if (_directoryWrap.Exists(audiateProjectDataPath))
            {
                // Each JSON data file is copied with overwrite enabled into the same session
                // folder as the project file.
                var dataFiles = _directoryWrap.GetFiles(audiateProjectDataPath, AudiateJsonExtFilter);
                foreach (var dataFile in dataFiles)
                {
                    _fileWrap.Copy(dataFile, Path.Combine(destinationDirectory, Path.GetFileName(dataFile)), true);
                }
            }
        }

        /// <summary>
        /// JObject.Parse requires the root to be a JSON object, and ToObject needs each value to
        /// convert to a string. A malformed map throws here, and the exception ends the whole
        /// collection in the handler's catch.
        /// </summary>
        private Dictionary<string, string> ParseSessionMap(string sessionMapPath)
        {
            // Use Newtonsoft.Json.Linq to parse the JSON
            using (var fileStream = _streamReaderFactory.Create(sessionMapPath))
            {
                return JObject.Parse(fileStream.ReadToEnd())?.ToObject<Dictionary<string, string>>();
            }
        }

        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IEditorInterop _editorInterop;
        private readonly IAudiateIntegrationLogger _audiateIntegrationLogger;
        private readonly IFile _fileWrap;
        private readonly IDirectory _directoryWrap;
        private readonly IStreamReaderFactory _streamReaderFactory;
    }
}
