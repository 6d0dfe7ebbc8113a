namespace InteropDependencies.Analytics
{
    /// <summary>
    /// The control or component that started a media import, as reported with its analytics.
    /// </summary>
    public enum ImportSource
    {
        Unknown,
        AddMedia,
        DesktopStudio,
        InternalMediaBin,
        MenuItem,
        Onboarding,
        Plugin,
        Snagit
    }
}
