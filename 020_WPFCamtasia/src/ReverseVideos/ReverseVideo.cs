/*
 * Runs video reversal through a native gate. It checks that a source can be reversed, picks an
 * output path in a reverse-video folder under the documents path, reads the transcoding
 * configuration and asks the gate to start. The work then proceeds outside this class. Failures
 * come back through the gate's failure event and are shown to the user as a warning dialog. A
 * running job is cancelled by the destination path it was started with.
 */
using System;
using System.IO;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using InteropDependencies.Registry;
using InteropDependencies.ReverseVideo;
using static NeverTranslateNS.NeverTranslateClass;
using SystemInterface.IO;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCamtasia.ReverseVideos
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

            // Subscribed for the life of the instance, so failures reported after a start call
            // still reach the user.
            _reverseVideoGate.ReverseVideoFailed += OnReverseVideoFailed;
        }

        private void OnReverseVideoFailed(object sender, ReverseVideoFailedEventArgs e)
        {
            var fileName = Path.GetFileName(e.FilePath);
            // The message names only the file, not its folder, followed by the text form of the
            // proxy error value.
            var message = string.Format(Resources.IDS_Reverse_Video_Failed, fileName, e.ProxyError.ToString());

            _dialogDisplayer.DisplayMessageBox(Resources.IDS_Reverse_Video_Error_Title, message,
                MessageBoxContentImage.Warning);
        }

        private string CreateReverseVideoFolder()
        {
            var folderPath = Path.Combine(ProgramInfo.GetCamtasiaDocumentsPath(), Resources.IDS_Reverse_Video_Folder_Name);
            // Checked on every call, so the folder is created on first use and reused afterwards.
            if (!_directory.Exists(folderPath))
            {
                _directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }

        private string GetReversedFilePathFromSourceFilePath(string sourceFilePath)
        {
            var parentFolder = CreateReverseVideoFolder();
            var srcFileName = Path.GetFileNameWithoutExtension(sourceFilePath);
            // For a source of C:\clips\intro.avi, the name without its extension is intro. That
            // name goes into the localized file-name pattern, gets an .mp4 extension and is joined
            // to the folder path.
            var destFileName = string.Format(Resources.IDS_Reverse_Video_File_Name,
                srcFileName) + NeverTranslate(".mp4");

            var destFilePath = Path.Combine(parentFolder, destFileName);
            
            // The path returned from here, not destFilePath as built above, is the one handed to
            // the gate.
            return _uniqueNameCreator.GetUniqueFileName(destFilePath);
        }

        public void StartReverseVideoTranscode(string sourceFilePath)
        {
            var transcodingConfig = _nativeConfigGate.GetNativeConfigStringValue(NativeConfigType.ReverseVideoTranscodingXmlConfig);
            // Building the destination path also creates the output folder if needed, so the
            // folder exists before the gate is asked to start.
            var destFilePath = GetReversedFilePathFromSourceFilePath(sourceFilePath);

            _reverseVideoGate.StartCreatingReverseVideo(sourceFilePath, destFilePath, transcodingConfig);
        }

        public void CancelReverseVideoTranscode(string destFilePath)
        {
            _reverseVideoGate.CancelReverseVideo(destFilePath);
        }

        public bool CanSourceBeReversed(string sourceFilePath)
        {
            // The extension check runs first and short-circuits, so the gate is queried only for
            // files whose extension is a supported video type.
            return _supportedFileExtensionChecker.IsVideoExtensionSupported(Path.GetExtension(sourceFilePath)) &&
                    _reverseVideoGate.CanCreateReverseVideo(sourceFilePath);
        }
    }
}
