/*
 * Defines the fixed set of command names the recorder accepts and maps any user-supplied spelling,
 * regardless of letter case, back to its canonical constant, or to null when the name is not
 * recognised.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CamtasiaRecorder.CommandLine
{
    public static class CommandLineIdentifier
    {
        /// <summary>
        /// Each value equals its member name via nameof, except WriteToFile, whose value is spelled
        /// WriteTofile.
        /// </summary>
        public const string Record = nameof(Record);
        public const string Resume = nameof(Resume);
        public const string Pause = nameof(Pause);
        public const string Stop = nameof(Stop);
        public const string WriteToFile = "WriteTofile";
        public const string EnableWebcam = nameof(EnableWebcam);
        public const string DisableWebcam = nameof(DisableWebcam);
        public const string SelectWebcam = nameof(SelectWebcam);
        public const string MuteSystemAudio = nameof(MuteSystemAudio);
        public const string UnmuteSystemAudio = nameof(UnmuteSystemAudio);
        public const string MuteDeviceAudio = nameof(MuteDeviceAudio);
        public const string UnmuteDeviceAudio = nameof(UnmuteDeviceAudio);
        public const string SelectDeviceAudio = nameof(SelectDeviceAudio);
        public const string SetOutputPath = nameof(SetOutputPath);
        public const string SetScreenFrameRate = nameof(SetScreenFrameRate);
        public const string SetRecordToH264 = nameof(SetRecordToH264);
        public const string SetRecordToTSC2 = nameof(SetRecordToTSC2);

        /// <summary>
        /// Lookup table for ValidIdentifier, so a constant left out here is never matched. Entries
        /// must stay distinct ignoring case, or SingleOrDefault throws when an option matches two
        /// of them.
        /// </summary>
        private static List<string> _validIdentifiers = new List<string>
        {
            Record,
            Resume,
            Pause,
            Stop,
            WriteToFile,
            EnableWebcam,
            DisableWebcam,
            SelectWebcam,
            MuteSystemAudio,
            UnmuteSystemAudio,
            MuteDeviceAudio,
            UnmuteDeviceAudio,
            SelectDeviceAudio,
            SetOutputPath,
            SetScreenFrameRate,
            SetRecordToH264,
            SetRecordToTSC2
        };

        public static string ValidIdentifier(string option)
        {
            // Returns the stored spelling, not the input: "writetofile" yields "WriteTofile", and
            // a null or unknown option yields null.
            return _validIdentifiers.SingleOrDefault(id => string.Equals(id, option, StringComparison.OrdinalIgnoreCase));
        }
    }
}
