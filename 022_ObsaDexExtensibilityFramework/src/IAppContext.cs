namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>
    /// A service the host hands to features; features ask the context provider for it by its interface.
    /// </summary>
    public interface IAppContext
    {
    }
}
