namespace InteropDependencies.Onboarding
{
    /// <summary>
    /// The buttons that show an onboarding tip.
    /// </summary>
    public enum OnboardingTipButton
    {
        Export,
        GenerateAudio,
        GenerateScript,
        OnboardingToggleButton,
        EditAsText
    }
}
