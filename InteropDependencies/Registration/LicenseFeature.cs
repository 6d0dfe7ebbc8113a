namespace InteropDependencies.Registration
{
    /// <summary>
    /// One feature of the current licence and whether the licence enables it, as the engine reports it.
    /// </summary>
    public class LicenseFeature
    {
        public LicenseFeatureId Id { get; set; }

        public bool IsEnabled { get; set; }
    }
}
