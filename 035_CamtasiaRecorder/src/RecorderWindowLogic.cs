/*
 * Pure rule: restore the window only when it is minimized and not recording.
 */
using System.Windows;

namespace CamtasiaRecorder
{
	public class RecorderWindowLogic
	{
		public bool ShouldRestoreWindow(WindowState windowState, bool inRecording)
		{
			return windowState == WindowState.Minimized && !inRecording;
		}
	}
}
