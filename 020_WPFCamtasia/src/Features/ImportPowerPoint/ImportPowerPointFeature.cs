/*
 * Wires PowerPoint import into the extensibility framework. The PowerPoint application abstraction
 * is fixed at construction: the default constructor uses the COM-backed wrapper, and the other
 * constructor accepts any implementation. Initialize then builds two modules. The first is the
 * import module, which receives that abstraction together with the feature file-storage context,
 * file-system wrappers and an error-message launcher. The second is a debug menu module.
 * GetModules returns null until Initialize has run.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCamtasia.Features.ImportPowerPoint.PowerPointAbstractions;
using WPFCommonFiles;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Exceptions;
using System.Windows;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using SystemWrapper.IO;

namespace WPFCamtasia.Features.ImportPowerPoint
{
    public class ImportPowerPointFeature : CamtasiaFeature
    {
        public const string FeatureName = "ImportPowerPoint";
        private IPowerPointApplication _powerPointApplication;

        private IFeatureModule[] _featureModules;

        public override string Name => FeatureName;

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _featureModules;
        }

        public ImportPowerPointFeature()
        {
            _powerPointApplication = new PowerPointApplicationWrapper();
        }

#pragma warning disable 618
        public ImportPowerPointFeature(IPowerPointApplication powerPointApp)
#pragma warning restore 618
        {
            _powerPointApplication = powerPointApp;
        }

        public override void Initialize(IAppContextProvider provider)
        {
            base.Initialize(provider);
            
            // The array is replaced on each call, so after any number of Initialize calls exactly
            // these two modules are listed.
            _featureModules = new IFeatureModule[]
            {
                new ImportPowerPointModule(
                    _powerPointApplication,
                    provider.GetContext<IFeatureFileStorageAppContext>(),
                    new DirectoryWrap(),
                    new FileWrap(),
                    new PowerPointErrorMessageLauncher()
                ),
                new DebugMenuModule(FeatureName)
            };
        }
		
		public override bool IsEnabled => true;
    }

    public class PowerPointErrorMessageLauncher : IPowerPointErrorMessageLauncher
    {
        /// <summary>
        /// The message is used as a composite format string whose {0}, {1}… placeholders are filled
        /// from args. Unbalanced braces or a missing argument make string.Format throw a
        /// FormatException before any dialog is shown.
        /// </summary>
        public void ShowErrorMessageBox(string message, params object[] args)
        {
            ReusableDialog.ShowModal(new MessageBoxContent(
                string.Format(message, args),
                MessageBoxImage.Error
            ), false);
        }
    }
}
