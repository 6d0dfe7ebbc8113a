using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Composition;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// A plug-in found by the plug-in provider. The host initializes it with its contexts, then asks
    /// it once for its modules (outputs, imports), each given the plug-in and its context provider.
    /// </summary>
    public abstract class ObsaDexPlugin : IFeature
    {
        private List<IFeatureModule> _modules;

        /// <summary>
        /// Constant GUID string identifying the plug-in.
        /// </summary>
        public abstract string Id { get; }

        public abstract string Name { get; }

        public abstract Icon PluginIcon { get; }

        public virtual bool IsEnabled => true;

        protected IAppContextProvider ContextProvider { get; private set; }

        public virtual void Initialize(IAppContextProvider appContextProvider)
        {
            ContextProvider = appContextProvider;
        }

        /// <summary>
        /// The modules are created on the first call, under the plug-in's Id as module id, and kept.
        /// </summary>
        public IEnumerable<IFeatureModule> GetModules()
        {
            return _modules ??= CreateModules(Id).ToList();
        }

        protected abstract IEnumerable<IFeatureModule> CreateModules(string moduleId);
    }
}
