namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// The contract a feature is exported under, so the plug-in provider finds it in a catalog.
    /// </summary>
    public interface IFeature
    {
    }
}
