using InteropDependencies;
using ToolMode = WPFCommonFiles.DataTypes.ToolMode;

namespace WPFCommonFiles.Onboarding
{
    public interface IOnboardingToolTipProvider
    {
        OnboardingToolTipViewModel GetOnboardingToolTipForTool(ToolMode toolmode);
    }
}
