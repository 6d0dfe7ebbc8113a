/*
 * Describes one tool panel effect as a feature module for the extensibility framework. It holds
 * the effect's name, type and category, its menu label, its preview video and thumbnail, and
 * whether it sits above a separator. The constructor sets every value, and none can change
 * afterwards.
 */
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCommonFiles.Extensibility
{
    /// <summary>
    /// Feature module for a tool panel effect control
    /// </summary>
    public class ToolPanelEffectControlModule : IFeatureModule
    {
        public ToolPanelEffectControlModule(string effectName, 
            EffectType effectType, 
            EffectCategory effectCategory,
            string menuName, 
            string previewVideo, 
            string previewThumb,
            bool isAboveSeparator = false)
        {
            EffectName = effectName;
            EffectType = effectType;
            EffectCategory = effectCategory;
            MenuName = menuName;
            PreviewVideo = previewVideo;
            PreviewThumb = previewThumb;
            // Assigned only when true; otherwise the false initializer stands, so the result is
            // the same.
            if (isAboveSeparator) IsAboveSeparator = isAboveSeparator;
        }

        public string EffectName { get; private set; }

        public EffectType EffectType { get; private set; }

        public EffectCategory EffectCategory { get; private set; }

        public string MenuName { get; private set; }

        public string PreviewVideo { get; private set; }

        public string PreviewThumb { get; private set; }

        public bool IsAboveSeparator { get; private set; } = false;
    }
}
