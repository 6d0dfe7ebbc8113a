/*
 * Carries progress for one source file's transcode: a progress integer plus flags for done and
 * canceled.
 */
using System;

namespace WPFCommonFiles.EventArguments
{
    public class ProxySourceTranscodeProgressEventArgs : EventArgs
    {
        public string SourceFilePath { get; set; }

        public int TranscodeProgress { get; set; }

        public bool IsDone { get; set; }

        public bool WasCanceled { get; set; }
    }
}
