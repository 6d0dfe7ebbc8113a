using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// The process-wide feature provider: initializes each enabled feature as it is added and keeps
    /// its modules, so extension points find them by the module interface they implement.
    /// </summary>
    public class FeatureProvider : IFeatureProvider
    {
        public static FeatureProvider Instance { get; } = new FeatureProvider();

        private readonly List<IFeatureModule> _modules = new List<IFeatureModule>();

        public IAppContextProvider AppContextProvider { get; set; }

        public void AddFeatures(IEnumerable<IFeature> features)
        {
            foreach (var feature in features)
            {
                // A disabled feature is neither initialized nor asked for modules.
                if (!feature.IsEnabled)
                {
                    continue;
                }
                feature.Initialize(AppContextProvider);
                _modules.AddRange(feature.GetModules() ?? Enumerable.Empty<IFeatureModule>());
            }
        }

        public IEnumerable<TModule> GetModules<TModule>()
        {
            return _modules.OfType<TModule>().ToList();
        }
    }
}
