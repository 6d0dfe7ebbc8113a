using InteropDependencies;

namespace WPFCommonFiles.Onboarding
{
    /// <summary>
    /// Builds onboarding tooltip view models for each place a tip appears.
    /// </summary>
    public interface IOnboardingTooltipViewModelFactory
    {
        OnboardingToolTipViewModel CreateOnboardingToolTipForTool(ToolMode toolmode);
        /// <summary>
        /// Builds a tip from the given source content instead of a fixed tool.
        /// </summary>
        OnboardingToolTipViewModel CreateOnboardingToolTipWithSourceContent(string sourceContent);
        OnboardingToolTipViewModel CreateOnboardingToolTipForExportButton();
        OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateAudioButton();
        OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateScriptButton();
        OnboardingToolTipViewModel CreateOnboardingToolTipForOnboardingToggleButton();
        OnboardingToolTipViewModel CreateOnboardingToolTipForInitialTip();
        OnboardingToolTipViewModel CreateOnboardingToolTipForMedia(string sourceContent);
        OnboardingToolTipViewModel CreateEditAsTextOnboardingToolTipViewModel();
    }
}
