/*
 * Adapts the plugin framework's output-progress callback onto an IProgress<int>. The constructor
 * rejects a null sink.
 */
using System;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Extensions;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Services;
using WPFElementsRes.Properties;
using InteropDependencies;
using InteropDependencies.Registry;
using Shared.Managed.Analytics.Helpers;
using WPFCamtasia.Services;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace WPFCamtasia.Share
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
            // The file index is not used, so progress from every file goes to the same sink.
            _uploadProgress?.Report(progress);
        }
    }
}
