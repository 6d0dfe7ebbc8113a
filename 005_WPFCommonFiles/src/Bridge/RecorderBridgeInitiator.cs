/*
 * Bridge initiator for recordings. StartOver launches the recorder from the editor with an empty
 * string, Cleanup deletes the media file through IFile, and load failures show the
 * failed-recording dialog. The constructor rejects null dependencies.
 */
using System;
using System.IO;
using SystemInterface.IO;
using WPFCommonControls;
using WPFCommonFiles.Recorder;

namespace WPFCommonFiles.Bridge
{
	public class RecorderBridgeInitiator : IBridgeInitiator
	{
		private readonly IRecorderLauncher _recorderLauncher;
		private readonly IFile _file;
		private readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;

		public RecorderBridgeInitiator(IRecorderLauncher recorderLauncher, IFile file, IBridgeDialogDisplayer bridgeDialogDisplayer)
		{
			_recorderLauncher = recorderLauncher ?? throw new ArgumentNullException(nameof(recorderLauncher));
			_file = file ?? throw new ArgumentNullException(nameof(file));
			_bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
		}

		public void StartOver()
		{
			_recorderLauncher.LaunchRecorderFromEditor(string.Empty);
		}

		public void Cleanup(string mediaFilePath)
		{
			if (!_file.Exists(mediaFilePath))
			{
				return;
			}

			// If the path is missing, the method returns before this point. An IOException during
			// the delete is swallowed and leaves the file in place; other exception types still
			// propagate.
			try
			{
				_file.Delete(mediaFilePath);
			}
			catch (IOException)
			{
			}
		}

		public void HandleFailureLoadingMedia(string mediaFilePath)
		{
			_bridgeDialogDisplayer.DisplayFailedLoadingRecordingDialog(mediaFilePath);
		}
	}
}
