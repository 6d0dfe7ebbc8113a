/*
 * Loads the apply-normalization setting and exposes a tooltip string.
 */
namespace WPFCommonFiles.LoudnessNormalization
{
    public interface IAutoNormalizationModifierViewModel
    {
        void LoadShouldApplyNormalization();

        string ToolTip { get; }
    }
}
