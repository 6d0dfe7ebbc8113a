using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Holds the discovered features and hands out the modules they provide by module type.
    /// </summary>
    public interface IFeatureProvider
    {
        /// <summary>
        /// The contexts handed to each feature as it is added; set before features are added.
        /// </summary>
        IAppContextProvider AppContextProvider { get; set; }

        void AddFeatures(IEnumerable<IFeature> features);

        IEnumerable<TModule> GetModules<TModule>();
    }
}
