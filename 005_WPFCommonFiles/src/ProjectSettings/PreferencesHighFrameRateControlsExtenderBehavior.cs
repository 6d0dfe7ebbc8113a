/*
 * Attached to a StackPanel, this behavior fills it with one preferences control from each
 * edit-rate modifier module the feature provider returns. The parameterless constructor, which
 * XAML needs in order to create the behavior, takes the shared FeatureProvider instance and a new
 * StackPanelExtenderBehaviorLogic. The other constructor accepts both from the caller and rejects
 * null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Extensibility.Extenders.StackPanelExtenders;
namespace WPFCommonFiles.ProjectSettings
{
    /// <summary>
    /// Behavior for extenders in the Prefs dialog; just the high frame rate section for now.
    /// </summary>
    public class PreferencesHighFrameRateControlsExtenderBehavior : Behavior<StackPanel>
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IStackPanelExtenderBehaviorLogic _stackPanelExtenderBehaviorLogic;
        public PreferencesHighFrameRateControlsExtenderBehavior()
        {
            _stackPanelExtenderBehaviorLogic = new StackPanelExtenderBehaviorLogic();
            _featureProvider = FeatureProvider.Instance;
        }
        protected override void OnAttached()
        {
            // Runs on each attach and asks every module for a new control, so no control instance
            // is shared between panels; with no modules the panel is left unchanged.
            var modules = _featureProvider.GetModules<IProjectEditRateModifierModule>();
            foreach (IProjectEditRateModifierModule module in modules)
            {
                var preferencesControl = module.GetNewProjectEditRatePreferencesControl();
                _stackPanelExtenderBehaviorLogic.ExtendStackPanel(AssociatedObject, preferencesControl);
            }
        }
        public PreferencesHighFrameRateControlsExtenderBehavior(IFeatureProvider provider,
                                                                IStackPanelExtenderBehaviorLogic stackPanelExtenderBehaviorLogic)
        {
            _featureProvider = provider ?? throw new ArgumentNullException(nameof(provider));
            _stackPanelExtenderBehaviorLogic = stackPanelExtenderBehaviorLogic ?? throw new ArgumentNullException(nameof(stackPanelExtenderBehaviorLogic));
        }
    }
}
