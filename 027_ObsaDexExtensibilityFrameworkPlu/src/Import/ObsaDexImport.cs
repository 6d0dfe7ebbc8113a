using System;
using System.Threading.Tasks;

namespace ObsaDex.ExtensibilityFramework.Plugins.Import
{
    /// <summary>
    /// A plug-in module that brings files into the host; it reports them to the listener when done.
    /// </summary>
    public abstract class ObsaDexImport : IFeatureModule
    {
        protected ObsaDexImport(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            Plugin = plugin ?? throw new ArgumentNullException(nameof(plugin));
            AppContextProvider = appContextProvider;
            ModuleId = moduleId;
        }

        public ObsaDexPlugin Plugin { get; }

        protected IAppContextProvider AppContextProvider { get; }

        public string ModuleId { get; }

        public string PluginId => Plugin.Id;

        public abstract Task ImportFilesAsync(IImportListener listener);
    }
}
