/*
 * Starts the given program and returns false, instead of throwing, when the start fails with a
 * Win32, invalid-operation or file-not-found exception.
 */
using System.Diagnostics;

namespace WPFCommonFiles.Helpers
{
	public static class RecorderHelper
	{
		public static bool LaunchRecorder(string recorderPath)
		{
			try
			{
				Process.Start(new ProcessStartInfo(recorderPath));
				return true;
			}
			catch (System.ComponentModel.Win32Exception) { }
			catch (System.InvalidOperationException) { }
			catch (System.IO.FileNotFoundException) { }
			return false;
		}
	}
}
