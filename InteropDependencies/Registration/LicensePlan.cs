namespace InteropDependencies.Registration
{
    /// <summary>
    /// The plan the current licence belongs to, as the engine reports it.
    /// </summary>
    public class LicensePlan
    {
        public string Name { get; set; }
    }
}
