using System.Collections.Generic;
using System.ComponentModel.Composition;
using ObsaDex.ExtensibilityFramework.Composition;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// A feature built into the editor's own assemblies. Every subclass is exported as an
    /// <see cref="IFeature"/>, so the plug-in provider finds it when it scans those assemblies.
    /// </summary>
    [InheritedExport(typeof(IFeature))]
    public abstract class CamtasiaFeature : IFeature
    {
        public abstract string Name { get; }

        public abstract bool IsEnabled { get; }

        public virtual void Initialize(IAppContextProvider appContextProvider)
        {
        }

        public abstract IEnumerable<IFeatureModule> GetModules();
    }
}
