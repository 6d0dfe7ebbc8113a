/*
 * Makes a reversed copy of a video by passing three values to the reverse video gate: the source
 * path, a unique destination path, and a transcoding config read from native configuration.
 * Destination files go into a reverse video folder under the program's documents path, created
 * when needed. Each file name is formatted from the source file name and ends in .mp4. The gate
 * reports failures through an event the constructor subscribes to. Each failure is shown as an
 * error message box naming the file and the proxy error.
 */
using InteropDependencies.Registry;
using InteropDependencies.ReverseVideo;
using SharedManagedTypes.SupportedFileExtensions;
using System;
using System.IO;
using SystemInterface.IO;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ReverseVideo
{
    public class ReverseVideo : IReverseVideo
    {
        private readonly IReverseVideoGate _reverseVideoGate;
        private readonly INativeConfigGate _nativeConfigGate;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IDialogDisplayer _dialogDisplayer;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly IDirectory _directory;

        public ReverseVideo(IReverseVideoGate reverseVideoGate, INativeConfigGate nativeConfigGate,
            IUniqueNameCreator uniqueNameCreator, IDialogDisplayer dialogDisplayer,
            ISupportedFileExtensionChecker supportedFileExtensionChecker, IDirectory directory)
        {
            _reverseVideoGate = reverseVideoGate ?? throw new ArgumentNullException(nameof(reverseVideoGate));
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));

            _reverseVideoGate.ReverseVideoFailed += OnReverseVideoFailed;
        }

        private void OnReverseVideoFailed(object sender, ReverseVideoFailedEventArgs e)
        {
            // Only the file name, not the full path, appears in the message.
            string path = Path.GetFileName(e.FilePath);
            string displayMsg = string.Format(Resources.IDS_Reverse_Video_Failed, path, e.ProxyError.ToString());
            _dialogDisplayer.DisplayMessageBox(Resources.IDS_Reverse_Video_Error_Title, displayMsg, MessageBoxContentImage.Error);
        }

        private string CreateReverseVideoFolder()
        {
            string reverseVideoFolderPath = Path.Combine(ProgramInfo.GetCamtasiaDocumentsPath(), Resources.IDS_Reverse_Video_Folder_Name);
            // Creates the folder only when it is absent; an existing folder and its files are
            // kept.
            if (!_directory.Exists(reverseVideoFolderPath))
            {
                _directory.CreateDirectory(reverseVideoFolderPath);
            }
            return reverseVideoFolderPath;
        }

        private string GetReversedFilePathFromSourceFilePath(string sourceFilePath)
        {
            string reverseFilesFolderPath = CreateReverseVideoFolder();

            string sourceFileName = Path.GetFileNameWithoutExtension(sourceFilePath);
            // For a source such as C:\clips\intro.avi, the name is formatted from "intro" and gets
            // ".mp4" whatever the source extension.
            string reversedFileName = string.Format(Resources.IDS_Reverse_Video_File_Name, sourceFileName) + NeverTranslateClass.NeverTranslate(".mp4");

            string sourceFilesMp4Path = Path.Combine(reverseFilesFolderPath, reversedFileName);

            // The unique name creator is asked for a variant of this path, and its result, not the
            // formatted path, becomes the destination.
            return _uniqueNameCreator.GetUniqueFileName(sourceFilesMp4Path);
        }

        public void StartReverseVideoTranscode(string sourceFilePath)
        {
            // The config string is read again on every start.
            string config = _nativeConfigGate.GetNativeConfigStringValue(NativeConfigType.ReverseVideoTranscodingXmlConfig);
            // Building the path also creates the output folder, so the folder exists before the
            // gate starts writing.
            string destFilePath = GetReversedFilePathFromSourceFilePath(sourceFilePath);
            _reverseVideoGate.StartCreatingReverseVideo(sourceFilePath, destFilePath, config);
        }

        /// <summary>
        /// Transcodes are identified here by destination path, not by source path.
        /// </summary>
        public void CancelReverseVideoTranscode(string destFilePath)
        {
            _reverseVideoGate.CancelReverseVideo(destFilePath);
        }

        public bool CanSourceBeReversed(string sourceFilePath)
        {
            // && short-circuits, so the gate is asked only about files whose extension is a
            // supported video type.
            return _supportedFileExtensionChecker.IsVideoExtensionSupported(Path.GetExtension(sourceFilePath)) && _reverseVideoGate.CanCreateReverseVideo(sourceFilePath);
        }
    }
}
