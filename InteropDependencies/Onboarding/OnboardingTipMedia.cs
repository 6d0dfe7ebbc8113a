namespace InteropDependencies.Onboarding
{
    /// <summary>
    /// The media places that show an onboarding tip.
    /// </summary>
    public enum OnboardingTipMedia
    {
        ImportMedia,
        RevMedia
    }
}
