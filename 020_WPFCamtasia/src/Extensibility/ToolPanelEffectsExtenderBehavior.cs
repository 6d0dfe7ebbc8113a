/*
 * Attached behavior that, when its element loads, adds extension-supplied effects to the tool
 * panel's visual, audio and cursor effect lists. The loaded handler fetches the modules from the
 * feature provider, reads one brush per category from a color resource dictionary, splits the
 * modules by category, and passes each group with its brush to ExtendEffects. ExtendEffects wraps
 * every module in a view model and places it above or below the list's separator. The element's
 * DataContext must be a ToolManager by the time it loads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCamtasia.Helpers;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.DataTypes;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using static NeverTranslateNS.NeverTranslateClass;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.Extensibility
{
    internal class ToolPanelEffectsExtenderBehavior : Behavior<FrameworkElement>
    {
        // Called when the Behavior gets attached to a FrameworkElement instance.
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            IEnumerable<ToolPanelEffectControlModule> modules = FeatureProvider.Instance.GetModules<ToolPanelEffectControlModule>();
            // Returning here skips the unsubscribe at the end, so the handler runs again on the
            // next Loaded event and can add the effects then.
            if (modules == null || ToolManager == null)
            {
                return;
            }

            // note: these brush resources can be drawn specific to Camtasia's custom color theme versus just
            // the CamtasiaSpecificColorDictionary which represents the colors for within Camtasia
            var resourceDictionary = new ResourceDictionary
            {
                Source = new Uri(
                    NeverTranslate("/WPFCommonFiles;component/Resources/Themes/CamtasiaSpecificColorDictionary.xaml"),
                    UriKind.RelativeOrAbsolute)
            };

            // Each "as" cast gives null when the key is missing or holds another brush type, and
            // that null is passed on to the view models as it is.
            var visualBrush = resourceDictionary[NeverTranslate("EffectVisualBrush")] as SolidColorBrush;
            var audioBrush = resourceDictionary[NeverTranslate("EffectAudioBrush")] as SolidColorBrush;
            var cursorBrush = resourceDictionary[NeverTranslate("EffectCursorBrush")] as SolidColorBrush;
            // Modules whose category is none of these three are not added anywhere.
            IEnumerable<ToolPanelEffectControlModule> visualEffectModules = modules.Where((module) => { return module.EffectCategory == EffectCategory.VisualEffect; });
            ExtendEffects(visualEffectModules, ToolManager.ToolPanelEffectsManager.VisualEffects, visualBrush);
            IEnumerable<ToolPanelEffectControlModule> audioEffectModules = modules.Where((module) => { return module.EffectCategory == EffectCategory.AudioEffect; });
            ExtendEffects(audioEffectModules, ToolManager.ToolPanelEffectsManager.AudioEffects, audioBrush);
            IEnumerable<ToolPanelEffectControlModule> cursorEffectModules = modules.Where((module) => { return module.EffectCategory == EffectCategory.CursorEffect; });
            ExtendEffects(cursorEffectModules, ToolManager.ToolPanelEffectsManager.CursorEffects, cursorBrush);

            // Unsubscribing only after a full pass keeps later Loaded events from adding the same
            // effects twice.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        /// <summary>
        /// Read anew on each access, so it follows the current DataContext; null when that is not a
        /// ToolManager.
        /// </summary>
        private ToolManager ToolManager
        {
            get { return AssociatedObject.DataContext as ToolManager; }
        }

        /// <summary>
        /// Reads ToolManager again for the timeline view model, so it needs the same non-null
        /// DataContext; modules are inserted in enumeration order, each placed by the order helper
        /// according to IsAboveSeparator.
        /// </summary>
        public void ExtendEffects(IEnumerable<ToolPanelEffectControlModule> modules, ObservableCollection<ToolPanelEffectControlViewModel> effectsCollection, SolidColorBrush effectsBrush)
        {
            foreach (var module in modules)
            {
                var controlModel = new ToolPanelEffectControlViewModel(module.EffectType, ToolManager.ToolPanelEffectsManager.TimelineViewModel, effectsBrush);
                ToolPanelEffectsOrderHelper.OrderBySeparator(effectsCollection, controlModel, module.IsAboveSeparator);
            }
        }
    }

    /// <summary>
    /// Describes one extension effect: its names, effect type, category, preview media and
    /// separator placement, all set in the constructor.
    /// </summary>
    public class ToolPanelEffectControlModule : IFeatureModule
    {
        public ToolPanelEffectControlModule(string effectName, EffectType effectType, EffectCategory effectCategory, string menuName, string previewVideo, string previewThumb, bool isAboveSeparator = false)
        {
            EffectName = effectName;
            EffectType = effectType;
            EffectCategory = effectCategory;
            MenuName = menuName;
            PreviewVideo = previewVideo;
            PreviewThumb = previewThumb;

            // Only true is assigned; false leaves the default false, so the property always equals
            // the argument.
            if (isAboveSeparator)
            {
                IsAboveSeparator = isAboveSeparator;
            }
        }

        public string EffectName { get; private set; }
        public EffectType EffectType { get; private set; }
        public EffectCategory EffectCategory { get; private set; }
        public string MenuName { get; private set; }
        public string PreviewVideo { get; private set; }
        public string PreviewThumb { get; private set; }
        public bool IsAboveSeparator { get; private set; }
    }

}
