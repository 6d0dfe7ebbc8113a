using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// The contract a feature is exported under, so the plug-in provider finds it in a catalog.
    /// The feature provider initializes each enabled feature with the host's contexts and collects its
    /// modules; a feature that overrides nothing is enabled and hands out no modules.
    /// </summary>
    public interface IFeature
    {
        string Name => GetType().Name;

        bool IsEnabled => true;

        void Initialize(IAppContextProvider appContextProvider)
        {
        }

        IEnumerable<IFeatureModule> GetModules() => Enumerable.Empty<IFeatureModule>();
    }
}
