/*
 * Shared recorder constants: display name, scratch folder, recording file names and extension,
 * editor executable and screen frame rate choices.
 */
using System.Collections.Generic;

namespace CamtasiaRecorder
{
	public static class RecorderDefines
	{
		public static string RecorderName { get; } = "Camtasia Recorder";

		/// <summary>
		/// Sets the temporary scratch folder name.
		/// </summary>
		public const string TempFolderName = "trecRec";

		public const string DefaultTrecName = "cs_recording.trec";
		public const string RecoveredTrecName = "recovered.trec";
		public const string RecordingExtension = ".trec";

		public const string EditorExeName = "CamtasiaStudio.exe";

		public const int MaxScreenFrameRate = 60;
		/// <summary>
		/// The choices are 30 and the maximum of 60, held in one shared, mutable list.
		/// </summary>
		public static List<int> ScreenFrameRateCollection { get; } = new() { 30, MaxScreenFrameRate };
	}
}
