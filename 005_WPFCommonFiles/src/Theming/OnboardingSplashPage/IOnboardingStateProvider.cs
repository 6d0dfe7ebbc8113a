namespace Theming.OnboardingSplashPage;

/// <summary>
/// Provides access to the state of the splash page onboarding.
/// </summary>
public interface IOnboardingStateProvider
{
    /// <summary>
    /// Gets and sets whether or not onboarding has already happened.
    /// </summary>
    bool OnboardingWasShown { get; set; }
}
