/*
 * As part of a partial interface, declares a factory method that builds a media onboarding tooltip
 * from source text.
 */
using InteropDependencies;

namespace WPFCommonFiles.Onboarding
{
    public partial interface IOnboardingTooltipViewModelFactory
    {
        OnboardingToolTipViewModel CreateOnboardingToolTipForMedia(string sourceContent);
    }
}
