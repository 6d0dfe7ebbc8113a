/*
 * Two settable flags govern onboarding tips, and each read-only property supplies the tooltip view
 * model for one button or feature.
 */
namespace WPFCommonFiles.Onboarding
{
    public interface IOnboardingToolTips
    {
        bool ShowOnboardingToolTips { get; set; }

        /// <summary>
        /// This flag is set independently of ShowOnboardingToolTips, so the two can hold different
        /// values.
        /// </summary>
        bool ShowingInitialOnboardingToolTip { get; set; }

        OnboardingToolTipViewModel ExportButtonOnboardingToolTipVM { get; }

        OnboardingToolTipViewModel GenerateAudioButtonOnboardingToolTipVM { get; }

        OnboardingToolTipViewModel GenerateScriptButtonOnboardingToolTipVM { get; }

        OnboardingToolTipViewModel OnboardingTipsToggleButtonOnboardingToolTipVM { get; }

        OnboardingToolTipViewModel OnboardingTipsInitialOnboardingToolTipVM { get; }

        OnboardingToolTipViewModel EditAsTextOnboardingToolTipViewModel { get; }
    }
}
