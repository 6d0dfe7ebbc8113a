using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    /// <summary>
    /// A plug-in module that sends produced files somewhere. The host asks it first to prepare (it may
    /// decline), then to output the files, reporting progress to a listener.
    /// </summary>
    public abstract class ObsaDexOutput : IFeatureModule
    {
        protected ObsaDexOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            Plugin = plugin ?? throw new ArgumentNullException(nameof(plugin));
            AppContextProvider = appContextProvider;
            ModuleId = moduleId;
        }

        public ObsaDexPlugin Plugin { get; }

        protected IAppContextProvider AppContextProvider { get; }

        public string ModuleId { get; }

        public string PluginId => Plugin.Id;

        public string Name => Plugin.Name;

        public Icon PluginIcon => Plugin.PluginIcon;

        public abstract bool CanCancel { get; }

        public abstract bool CanReportProgress { get; }

        public abstract bool CanShowOptions { get; }

        public abstract IEnumerable<FileFormat> SupportedFileFormats { get; }

        public abstract void ShowOptions();

        /// <summary>
        /// False when the module declines the output, e.g. because the user canceled.
        /// </summary>
        public Task<bool> TryPrepareOutputAsync(string suggestedFileName, IEnumerable<FileMetadata> files, bool promptlessOutput)
        {
            return PrepareOutputAsync(suggestedFileName, files, promptlessOutput);
        }

        public Task<OutputResultInfo> TryOutputAsync(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            return OutputAsync(files, listener, cancelToken);
        }

        protected abstract Task<bool> PrepareOutputAsync(string suggestedFileName, IEnumerable<FileMetadata> files, bool promptlessOutput);

        protected abstract Task<OutputResultInfo> OutputAsync(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken);

        protected OutputResultInfo FailedResult(string message)
        {
            return new OutputResultInfo { Result = OutputResult.Error, Message = message };
        }
    }
}
