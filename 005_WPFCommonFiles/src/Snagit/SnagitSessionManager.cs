/*
 * Runs editing sessions with the external editor. CreateSnagitSession saves the project and copies
 * the media file into a temp folder for the session, named by a new GUID. It then launches the
 * editor with a protocol URL that carries the session ID and the temp path. When the launch
 * succeeds, the session ID is stored against the original path. Callers later call
 * GetEditedFileForSession and TryGetFileToReplace to find the edited copy and its target, and then
 * call CompleteSession. Sessions also end when the project resets or when the original media item
 * leaves the bin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharedManagedTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Storage;
using SystemInterface.IO;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using Prism.Events;
using SharedManagedTypes.Logging;
using InteropDependencies.Registry;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Project;

namespace WPFCommonFiles.Snagit
{
    public class SnagitSessionManager : ISnagitSessionManager
    {
        const string SnagitProtocolScheme = "obsadexsnagit";
        const string SnagitProtocolBaseStringFormatProvider = "{0}://camtasiaLiveEdit";
        /// <summary>
        /// For example, session "1234" gives "&lt;scheme&gt;://…?sessionID=1234&amp;imagePath="
        /// followed by the temp file path, inserted as it is.
        /// </summary>
        const string SnagitProtocolStringWithQueryStringProvider = "{0}://camtasiaLiveEdit?sessionID={1}&imagePath={2}";
        /// <summary>
        /// The constructor creates this folder under the configured temp directory, and the default
        /// deleteWithAll leaves it tracked for bulk deletion.
        /// </summary>
        const string SnagitSessionsTempFolder = @"SnagitSessions\";

        private readonly ISnagitLauncher _snagitLauncher;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly ITempDirectoryStorageManager _tempDirectoryStorageManager;
        private readonly IGuidHelper _guidHelper;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IErrorLogger _errorLogger;
        private readonly IEditorInterop _editorInterop;
        private readonly ISnagitDialogDisplayer _snagitDialogDisplayer;
        private readonly ISafeIODelete _safeIODelete;
        /// <summary>
        /// Maps each live session ID to the path of the media item it will replace. The map is kept
        /// only in memory.
        /// </summary>
        private readonly Dictionary<string, string> _sessionIDToOriginalItemPath = new();

        private readonly string _snagitSessionsTempFolderPath;

        public SnagitSessionManager(ISnagitLauncher snagitLauncher,
            IMediaBinGate mediaBinGate,
            ITempDirectoryStorageManager tempDirectoryStorageManager,
            IGuidHelper guidHelper,
            IFile file,
            IDirectory directory,
            IEventAggregator eventAggregator,
            IErrorLogger errorLogger,
            IEditorInterop editorInterop,
            ISnagitDialogDisplayer snagitDialogDisplayer,
            ISafeIODelete safeIODelete)
        {
            _snagitLauncher = snagitLauncher ?? throw new ArgumentNullException(nameof(snagitLauncher));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _tempDirectoryStorageManager = tempDirectoryStorageManager ?? throw new ArgumentNullException(nameof(tempDirectoryStorageManager));
            _guidHelper = guidHelper ?? throw new ArgumentNullException(nameof(guidHelper));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _snagitDialogDisplayer = snagitDialogDisplayer ?? throw new ArgumentNullException(nameof(snagitDialogDisplayer));
            _safeIODelete = safeIODelete ?? throw new ArgumentNullException(nameof(safeIODelete));

            _snagitSessionsTempFolderPath = _tempDirectoryStorageManager.CreateDirectory(SnagitSessionsTempFolder);

            // A project reset forgets every session, while the temp copies stay on disk.
            _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(_ =>
            {
                _sessionIDToOriginalItemPath.Clear();
            });
            _mediaBinGate.UpdateBinItems += BinItemsChangedHandler;
        }

        private void BinItemsChangedHandler(object sender, MediaBinItemEventArgs e)
        {
            if (e.UpdateType == BinItemUpdateType.ItemRemoved)
            {
                // Paths are compared without regard to case, and only the first session found for
                // the removed path is dropped.
                var keyToSessionID = _sessionIDToOriginalItemPath.Keys.Where(key => _sessionIDToOriginalItemPath[key].Equals(e.Path, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                if (keyToSessionID != null)
                {
                    _sessionIDToOriginalItemPath.Remove(keyToSessionID);
                }
            }
        }

        public void CreateSnagitSession(string filePath)
        {
            // Nothing is copied and nothing is launched unless the project save reports success.
            if(_editorInterop.SaveProject() != WPFCommonFiles.DataTypes.SaveProjectStatus.SaveProjectStatusSuccess)
            {
                return;
            }

            var originalFilePath = filePath;
            var sessionID = _guidHelper.GetNewGUIDAsString();
            // For example, temp folder "T:\Tmp\SnagitSessions\", session "1234" and original
            // "D:\Media\pic.png" give "T:\Tmp\SnagitSessions\1234\pic.png".
            var tempFilePath = System.IO.Path.Combine(_snagitSessionsTempFolderPath, sessionID, System.IO.Path.GetFileName(originalFilePath));

            try
            {
                // The session folder is created first, so that the copy has an existing
                // destination directory.
                _directory.CreateDirectory(System.IO.Path.GetDirectoryName(tempFilePath));
                _file.Copy(originalFilePath, tempFilePath);
            }
            catch (Exception exception)
            {
                // On failure no session is recorded and no launch happens.
                _errorLogger.LogError($"Edit in Snagit: Failed to copy file {originalFilePath} to temp directory. More info: {exception.Message}");
                return;
            }

            var snagitProtocolURL = string.Format(SnagitProtocolStringWithQueryStringProvider, SnagitProtocolScheme, sessionID, tempFilePath);

            var launchSucceeded = _snagitLauncher.LaunchSnagitEditorWithURLProtocol(snagitProtocolURL);
            if (launchSucceeded)
            {
                // The session is recorded only when the launch succeeds. A failed launch leaves
                // the temp copy in place, but no session points to it.
                _sessionIDToOriginalItemPath.Add(sessionID, originalFilePath);

                // The dialog appears only while the config flag is true. Ticking its checkbox
                // clears the flag, so it stops appearing.
                if(_editorInterop.GetNativeConfigBoolValue(NativeConfigType.SHOW_EDIT_IN_SNAGIT_DIALOG))
                {
                    _snagitDialogDisplayer.ShowEditInSnagitDialog();
                }
            }
        }

        public string GetEditedFileForSession(string sessionID)
        {
            var sessionIDFolder = System.IO.Path.Combine(_snagitSessionsTempFolderPath, sessionID);
            if(_directory.Exists(sessionIDFolder))
            {
                var filesInSessionIDFolder = _directory.GetFiles(sessionIDFolder);
                // The edited file is taken only when the session folder holds exactly one file. A
                // missing folder, an empty folder, or two or more files all return an empty
                // string.
                if (filesInSessionIDFolder.Length == 1)
                {
                    return filesInSessionIDFolder.First();
                }
            }

            return string.Empty;
        }

        public bool TryGetFileToReplace(string sessionID, out string filePathToReplace)
        {
            // This guard comes before the lookup, because Dictionary.TryGetValue throws on a null
            // key.
            if (string.IsNullOrEmpty(sessionID))
            {
                filePathToReplace = string.Empty;
                return false;
            }

            // For an unknown session, the out value is set to null, not an empty string.
            return _sessionIDToOriginalItemPath.TryGetValue(sessionID, out filePathToReplace);
        }

        public void CompleteSession(string sessionID)
        {
            // The main window is brought to the front even when the session ID is unknown, and
            // removing an unknown ID changes nothing.
            _eventAggregator.GetEvent<BringMainWindowToFrontEvent>().Publish();
            _sessionIDToOriginalItemPath.Remove(sessionID);
        }
    }
}
