using System;
using InteropDependencies.Onboarding;

namespace InteropDependencies.Resources
{
    /// <summary>
    /// Raised when the engine shows the onboarding tip of a media place: the handler fills
    /// OnboardingToolTipResources with the tip's texts.
    /// </summary>
    public class OnboardingTipMediaResourcesEventArgs : EventArgs
    {
        public OnboardingTipMediaResourcesEventArgs(OnboardingTipMedia onboardingTipMedia)
        {
            OnboardingTipMedia = onboardingTipMedia;
        }

        public OnboardingTipMedia OnboardingTipMedia { get; }

        public OnboardingToolTipResources OnboardingToolTipResources { get; set; }
    }
}
