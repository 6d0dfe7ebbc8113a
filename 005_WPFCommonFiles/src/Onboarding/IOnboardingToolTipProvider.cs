/*
 * Returns the onboarding tooltip view model for a given tool mode.
 */
using InteropDependencies;

namespace WPFCommonFiles.Onboarding
{
    public interface IOnboardingToolTipProvider
    {
        OnboardingToolTipViewModel GetOnboardingToolTipForTool(ToolMode toolmode);
    }
}
