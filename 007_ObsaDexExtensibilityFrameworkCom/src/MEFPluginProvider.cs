/*
 * Discovers plugin features with MEF and tells subscribers what was found. Initialize builds one
 * aggregate catalog from this assembly, any given assemblies and any given directories, then
 * composes this object so the container fills the imported feature list. After composition it
 * raises FeaturesDiscovered with that list. Dispose releases the container and the catalog that
 * Initialize created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Registration;
using System.Linq;
using System.Reflection;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    public class MEFPluginProvider : IPluginProvider, IDisposable
    {
        public static MEFPluginProvider Instance { get; } = new MEFPluginProvider();

        private CompositionContainer _pluginCompositionContainer;

        private AggregateCatalog _aggregateCatalog;

        /// <summary>
        /// This is filled by ComposeParts in Initialize and stays null before then. Each entry
        /// pairs a lazily created feature with its metadata view.
        /// </summary>
        [ImportMany(typeof(IFeature))]
        private IEnumerable<Lazy<IFeature, IFeatureMetadata>> _featuresWithMetadata;

        public event EventHandler<FeaturesDiscoveredEventArgs> FeaturesDiscovered;

        private void OnFeaturesDiscovered(object sender, FeaturesDiscoveredEventArgs e)
        {
            FeaturesDiscovered?.Invoke(sender, e);
        }

        /// <summary>
        /// Types derived from one of <paramref name="featureTypes"/> are found as features even
        /// without an Export attribute.
        /// </summary>
        public void Initialize(IEnumerable<Assembly> passedInAssemblies = null, IEnumerable<string> directoryPaths = null, IEnumerable<Type> featureTypes = null)
        {
            RegistrationBuilder conventions = null;
            // Without feature types, only parts that carry Export attributes are found.
            if (featureTypes != null)
            {
                conventions = new RegistrationBuilder();
                foreach (var featureType in featureTypes)
                {
                    conventions.ForTypesDerivedFrom(featureType).Export<IFeature>();
                }
            }
            // The catalog is also kept in a field so that Dispose can release it.
            var aggregateCatalog = _aggregateCatalog = new AggregateCatalog();
            {
                // This assembly is always included and never gets the conventions.
                aggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(MEFPluginProvider).Assembly));
                if (passedInAssemblies != null)
                {
                    foreach (var assembly in passedInAssemblies)
                    {
                        aggregateCatalog.Catalogs.Add(conventions == null ? new AssemblyCatalog(assembly) : new AssemblyCatalog(assembly, conventions));
                    }
                }
                if (directoryPaths != null)
                {
                    foreach (var directory in directoryPaths)
                    {
                        aggregateCatalog.Catalogs.Add(new SafeDirectoryCatalog(directory, conventions));
                    }
                }

                _pluginCompositionContainer = new CompositionContainer(aggregateCatalog);
                // This must run before the event is raised, because the event reads the imported
                // list.
                _pluginCompositionContainer.ComposeParts(this);

                // Features is a deferred Select, so each feature is created only when a handler
                // enumerates it.
                OnFeaturesDiscovered(this, new FeaturesDiscoveredEventArgs()
                {
                    Features = _featuresWithMetadata.Select(x => x.Value)
                });
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // These null checks let Dispose run safely before Initialize has been called.
                if (_pluginCompositionContainer != null)
                {
                    _pluginCompositionContainer.Dispose();
                }
                if (_aggregateCatalog != null)
                {
                    _aggregateCatalog.Dispose();
                }
            }
        }
    }
}
