using System;

namespace InteropDependencies.Resources
{
    /// <summary>
    /// Requests from the engine for localized strings and onboarding tip texts, which the managed
    /// code answers by filling the event args.
    /// </summary>
    public interface IResourcesGate
    {
        event EventHandler<RetrieveResourceStringEventArgs> RetrieveResourceString;

        event EventHandler<OnboardingTipToolResourcesEventArgs> RetrieveOnboardingToolResources;

        event EventHandler<OnboardingTipButtonResourcesEventArgs> RetrieveOnboardingButtonResources;

        event EventHandler<OnboardingTipMediaResourcesEventArgs> RetrieveOnboardingMediaResources;
    }
}
