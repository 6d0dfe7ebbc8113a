/*
 * Contract for building onboarding tooltip view models from a tool mode, from content the caller
 * supplies, or for a fixed set of buttons and tips.
 */
namespace WPFCommonFiles.Onboarding;
public partial interface IOnboardingTooltipViewModelFactory
{
   /// <summary>
   /// The implementation in this document returns null here when the onboarding gate yields no
   /// content for the tool.
   /// </summary>
   OnboardingToolTipViewModel CreateOnboardingToolTipForTool(InteropDependencies.ToolMode toolmode);

   OnboardingToolTipViewModel CreateOnboardingToolTipWithSourceContent(string sourceContent);

   OnboardingToolTipViewModel CreateOnboardingToolTipForExportButton();

   OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateAudioButton();

   OnboardingToolTipViewModel CreateOnboardingToolTipForGenerateScriptButton();

   OnboardingToolTipViewModel CreateOnboardingToolTipForOnboardingToggleButton();

   OnboardingToolTipViewModel CreateOnboardingToolTipForInitialTip();

   OnboardingToolTipViewModel CreateEditAsTextOnboardingToolTipViewModel();

}
