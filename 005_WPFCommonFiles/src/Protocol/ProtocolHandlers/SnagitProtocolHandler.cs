/*
 * Completes an edit session named by the session ID in an incoming protocol string. The edited
 * file for that session either replaces an existing media source through the media bin gate, or is
 * copied into the application's folder and added to the bin as new media. Matching needs the
 * shared protocol scheme plus the import path from SnagitProtocolParameters, and execution also
 * needs the editor to accept commands. The session manager maps each session to its files and is
 * told when handling ends.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.MediaBin;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Snagit;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class SnagitProtocolHandler : IProtocolHandler
    {
        private readonly IEditorState _editorState;
        private readonly ISnagitSessionManager _snagitSessionManager;
        private readonly ISnagitFileHandler _snagitFileHandler;
        private readonly IMediaBinGate _mediaBinGate;
        private readonly ISnagXAnalyticsEventTracker _snagXAnalyticsEventTracker;

        public SnagitProtocolHandler(IEditorState editorState, ISnagitSessionManager snagitSessionManager, IMediaBinGate mediaBinGate, ISnagitFileHandler snagitFileHandler, ISnagXAnalyticsEventTracker snagXAnalyticsEventTracker)
        {
            _editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
            _snagitSessionManager = snagitSessionManager ?? throw new ArgumentNullException(nameof(snagitSessionManager));
            _snagitFileHandler = snagitFileHandler ?? throw new ArgumentNullException(nameof(snagitFileHandler));
            _mediaBinGate = mediaBinGate ?? throw new ArgumentNullException(nameof(mediaBinGate));
            _snagXAnalyticsEventTracker = snagXAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(snagXAnalyticsEventTracker));
        }

        public bool IsCompatibleProtocol(string protocolString)
        {
            return ProtocolParser.IsProtocolForScheme(protocolString, CamtasiaProtocolConstants.ProtocolScheme) && ProtocolParser.IsProtocolForPath(protocolString, SnagitProtocolParameters.ProtocolPath);
        }

        public bool CanExecuteProtocol(string protocolString)
        {
            return _editorState.CanEditorExecuteCommand() && IsCompatibleProtocol(protocolString);
        }

        public void ExecuteProtocolAction(string protocolString)
        {
            // The analytics event is recorded before any parsing, so it is counted even if a later
            // step throws.
            _snagXAnalyticsEventTracker.EditInSnagitCompleted();
            // A missing sessionID value comes back as null and is passed to the session manager as
            // is.
            string sessionID = ProtocolParser.Parse(protocolString)[SnagitProtocolParameters.SessionIDKey];
            string editedFile = _snagitSessionManager.GetEditedFileForSession(sessionID);

            // With a file to replace, the bin's source is swapped in place; without one, the
            // edited file is imported as a new item.
            if (_snagitSessionManager.TryGetFileToReplace(sessionID, out string fileToReplace))
            {
                if (_mediaBinGate.SwapSources(fileToReplace, editedFile))
                {
                    // Files are synchronised only after a successful swap.
                    _snagitFileHandler.SyncFiles(fileToReplace, editedFile);
                }
                else
                {
                    _snagitSessionManager.CompleteSession(sessionID);
                }
            }
            else
            {
                // The returned copy path replaces editedFile, so the bin receives the copy and not
                // the original file.
                editedFile = _snagitFileHandler.CopyFileToCamtasiaFolder(editedFile);

                // If the bin will not accept the copy, the copy stays in the folder without being
                // added.
                if (_mediaBinGate.CanAddSourceToProject(editedFile))
                {
                    _mediaBinGate.AddMediaToBin(new[] { editedFile });
                }
            }
            // Runs after either branch, so every path that does not throw ends the session here.
            _snagitSessionManager.CompleteSession(sessionID);
        }
    }
}
