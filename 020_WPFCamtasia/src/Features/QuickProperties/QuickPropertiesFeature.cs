/*
 * Entry point of the quick-properties feature: Initialize builds its modules from application
 * contexts and GetModules returns them, so GetModules yields null until Initialize has run. The
 * update module receives the tab module's QuickPropertiesVM, which is why the tab module is built
 * first. The update module also gets the text, callout, visual and audio update contexts, plus the
 * thumbnail, callout remix, font and command-history contexts.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCamtasia.Extensibility.Contexts;
using WPFCommonFiles.Extensibility.Contexts;
using WPFPropertiesPanel.Extensibility.Contexts;

namespace WPFCamtasia.Features.QuickProperties
{
    public class QuickPropertiesFeature : CamtasiaFeature
    {
        public const string FeatureName = "QuickProperties";
        public const string RequestSource = "QuickProperties";

        private IFeatureModule[] _modules;

        public override string Name => FeatureName;

        public override bool IsEnabled => true;

        public override void Initialize(IAppContextProvider provider)
        {
            var quickPropertiesTabModule = new QuickPropertiesTabModule(
                provider.GetContext<ICreateQuickPropertiesContext>());

            var updateModuleForPanels = new UpdateQuickPropertiesModule(quickPropertiesTabModule.QuickPropertiesVM,
                provider.GetContext<IUpdateQuickPropertiesTextContext>(),
                provider.GetContext<IUpdateQuickPropertiesCalloutContext>(),
                provider.GetContext<IUpdateQuickPropertiesVisualContext>(),
                provider.GetContext<IUpdateQuickPropertiesAudioContext>(),
                provider.GetContext<IRequestThumbnailContext>(),
                provider.GetContext<IRemixCalloutInfoAppContext>(),
                provider.GetContext<IAvailableFontContext>(),
                provider.GetContext<ICommandHistoryAppContext>());
            
            // Returned in this order: debug menu, tab module, then update module.
            _modules = new IFeatureModule[] { new DebugMenuModule(FeatureName), quickPropertiesTabModule, updateModuleForPanels };
        }

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _modules;
        }
    }
}
