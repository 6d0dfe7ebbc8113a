using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// The process-wide feature provider: initializes each feature as it is added and keeps the
    /// modules of the enabled ones, so extension points find them by the module interface they implement.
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
                // A feature registers its switch when it is initialized, and may only know then
                // whether it is enabled; a disabled one is not asked for modules.
                feature.Initialize(AppContextProvider);
                if (feature.IsEnabled)
                {
                    _modules.AddRange(feature.GetModules() ?? Enumerable.Empty<IFeatureModule>());
                }
            }
        }

        public IEnumerable<TModule> GetModules<TModule>()
        {
            return _modules.OfType<TModule>().ToList();
        }
    }
}
