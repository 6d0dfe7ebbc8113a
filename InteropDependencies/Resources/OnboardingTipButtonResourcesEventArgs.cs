using System;
using InteropDependencies.Onboarding;

namespace InteropDependencies.Resources
{
    /// <summary>
    /// Raised when the engine shows the onboarding tip of a button: the handler fills
    /// OnboardingToolTipResources with the tip's texts.
    /// </summary>
    public class OnboardingTipButtonResourcesEventArgs : EventArgs
    {
        public OnboardingTipButtonResourcesEventArgs(OnboardingTipButton onboardingTipButton)
        {
            OnboardingTipButton = onboardingTipButton;
        }

        public OnboardingTipButton OnboardingTipButton { get; }

        public OnboardingToolTipResources OnboardingToolTipResources { get; set; }
    }
}
