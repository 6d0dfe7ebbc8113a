namespace InteropDependencies.Effects
{
    /// <summary>
    /// How the noise removal effect learned the noise profile it removes.
    /// </summary>
    public enum NoiseTrainingType
    {
        Analyzed,
        Calibrated
    }
}
