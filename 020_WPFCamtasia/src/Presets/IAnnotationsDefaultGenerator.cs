/*
 * Adds two callout-category members to the tool default generator: one generates a category, the
 * other decides whether that category should be restored.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Presets;

namespace WPFCamtasia.Presets
{
    public interface IAnnotationsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        void GenerateCalloutCategory(CalloutCategory category);
        bool ShouldRestoreCalloutCategory(CalloutCategory category);
    }
}
