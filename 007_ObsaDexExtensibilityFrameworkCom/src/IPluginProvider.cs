using System;
using System.Collections.Generic;
using System.Reflection;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Finds the features in the given assemblies and folders and hands them to listeners.
    /// </summary>
    public interface IPluginProvider
    {
        event EventHandler<FeaturesDiscoveredEventArgs> FeaturesDiscovered;

        void Initialize(IEnumerable<Assembly> passedInAssemblies = null, IEnumerable<string> directoryPaths = null, IEnumerable<Type> featureTypes = null);
    }
}
