/*
 * Supplies extension features with two storage locations, both read from the injected program-info
 * gate each time they are asked for. One is a "Features" subfolder of the gate's local app-data
 * path; the other is the gate's default import folder, passed through unchanged.
 */
using System;
using System.IO;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonFiles.Interfaces;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCamtasia.Extensibility.Contexts
{
    /**
     * <summary>
     * This class provides a base implementation of IFeatureFileStorageAppContext.
     * </summary>
     */
    public class FeatureFileStorageAppContext : ObsaDex.ExtensibilityFramework.Camtasia.AppContexts.IFeatureFileStorageAppContext
    {
        private readonly IProgramInfoGate _programInfoGate;
        private const string featuresFolderName = "Features";

        public FeatureFileStorageAppContext(IProgramInfoGate programInfoGate)
        {
            // Rejecting null here lets both properties use the gate without checks.
            if(null == programInfoGate)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }

            _programInfoGate = programInfoGate;
        }

        /// <summary>
        /// Path.Combine adds a separator when one is needed, so "X" and "X\" both become
        /// "X\Features".
        /// </summary>
        public string LocalAppDataFileStoragePath => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), featuresFolderName);

        public string DefaultImportStorageFolder => _programInfoGate.GetDefaultImportStorageFolder();
    }
}
