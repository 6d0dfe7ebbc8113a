namespace InteropDependencies.Project
{
    /// <summary>
    /// How media whose frame rate differs from the project's is handled. The first value is the
    /// default.
    /// </summary>
    public enum FrameRateConversionPreference
    {
        KeepCurrentFrameRate = 0,
        IncreaseFrameRate,
        AlwaysAskFrameRate
    }
}
