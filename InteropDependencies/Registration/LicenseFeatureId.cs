namespace InteropDependencies.Registration
{
    /// <summary>
    /// Identifies a separately licensed feature.
    /// </summary>
    public enum LicenseFeatureId
    {
        PrerecordedAgenticAi
    }
}
