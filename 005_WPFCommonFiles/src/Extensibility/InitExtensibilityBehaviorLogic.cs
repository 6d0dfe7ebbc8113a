/*
 * Connects the app to the extensibility framework. It stores the feature provider and subscribes
 * to the plugin provider's discovery event. It then initializes the plugin provider with the app's
 * own loaded feature assemblies and the Plugins folder beside the executable, along with that
 * folder's subdirectories. Because the subscription comes before Initialize, any discoveries
 * raised during that call still reach the handler, which forwards them to the feature provider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace WPFCommonFiles.Extensibility
{
    public class InitExtensibilityBehaviorLogic
    {
        /// <summary>
        /// Matched exactly against each loaded assembly's simple name, so only these loaded
        /// assemblies are scanned for features.
        /// </summary>
        private static readonly List<string> _localFeatureAssemblyNames =
            new List<string>
            {
                NeverTranslateClass.NeverTranslate( "WPFCamtasia" ),
                NeverTranslateClass.NeverTranslate( "CamtasiaStudio" ),
                NeverTranslateClass.NeverTranslate( "WPFTimeline" ),
                NeverTranslateClass.NeverTranslate( "WPFCommonFiles" ),
            };

        /// <summary>
        /// Static, so every instance shares this list and it keeps its entries across calls.
        /// </summary>
        private static readonly List<string> _featureDllDirectories = new List<string>();

        /// <summary>
        /// OnFeaturesDiscovered uses this, so it must be set before any discovery event fires.
        /// </summary>
        private IFeatureProvider _featureProvider;

        public void SetupExtensibility( IFeatureProvider featureProvider, IAppContextProvider appContextProvider, MEFPluginProvider pluginProvider, ICurrentAppDomain currentAppDomain, IHardDriveStorage hardDriveStorage = null )
        {
            _featureProvider = featureProvider;
            _featureProvider.AppContextProvider = appContextProvider;

            pluginProvider.FeaturesDiscovered += OnFeaturesDiscovered;

            var assemblies = currentAppDomain
                .GetAssemblies()
                .Where( appAssembly => _localFeatureAssemblyNames.Contains( appAssembly.GetName().Name ) )
                .ToList();

            string pluginFolder = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Plugins" );
            if ( Directory.Exists( pluginFolder ) )
            {
                _featureDllDirectories.Add( pluginFolder );
                // Subdirectories come from hardDriveStorage when one is given; otherwise they come
                // from the file system, where GetDirectories returns only immediate children.
                _featureDllDirectories.AddRange( hardDriveStorage?.GetSubDirectories( pluginFolder ) ?? Directory.GetDirectories( pluginFolder ) );
            }
            // Only exports of type ObsaDexPlugin are discovered.
            pluginProvider.Initialize( assemblies, _featureDllDirectories, new[] { typeof( ObsaDexPlugin ) } );
        }

        private void OnFeaturesDiscovered( object sender, FeaturesDiscoveredEventArgs e )
        {
            _featureProvider.AddFeatures( e.Features );
        }
    }
}
