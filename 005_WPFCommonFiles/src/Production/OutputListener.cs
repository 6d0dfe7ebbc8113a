/*
 * Adapts output progress reports to an IProgress<int>, forwarding the progress value to the target
 * given at construction; the constructor rejects a null target.
 */
using System;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace WPFCommonFiles.Production
{
    public class OutputListener : IOutputListener
    {
        private readonly IProgress<int> _uploadProgress;

        public OutputListener(IProgress<int> uploadProgress)
        {
            _uploadProgress = uploadProgress ?? throw new ArgumentNullException(nameof(uploadProgress));
        }

        public void ReportOutputProgress(int progress, int fileIndex)
        {
            _uploadProgress?.Report(progress);
        }
    }
}
