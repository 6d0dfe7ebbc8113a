/*
 * Starts the program or file at the given path as a new process and returns true, or returns false
 * when starting throws one of the three caught exception types.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;

namespace WPFCamtasia.Helpers
{
    public class StartupRecorderLauncher : IStartupRecorderLauncher
	{
		public bool LaunchRecorder(string recorderPath)
		{
			try
			{
				var process = new ProcessStartInfo(recorderPath);
				Process.Start(process);
				return true;
			}
			catch (Win32Exception) { }
			catch (InvalidOperationException) { }
			catch (FileNotFoundException) { }
			return false;
		}
        
    }
}
