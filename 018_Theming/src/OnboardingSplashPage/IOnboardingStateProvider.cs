/*
 * Stores whether the onboarding page has already been shown.
 */
using Theming.Model;

namespace Theming.OnboardingSplashPage
{
    public interface IOnboardingStateProvider
    {
        bool OnboardingWasShown { get; set; }
    }
}
