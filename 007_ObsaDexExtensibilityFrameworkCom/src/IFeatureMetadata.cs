namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// MEF maps a feature's export metadata onto this view. It asks for no entries, so every
    /// exported feature qualifies.
    /// </summary>
    public interface IFeatureMetadata
    {
    }
}
