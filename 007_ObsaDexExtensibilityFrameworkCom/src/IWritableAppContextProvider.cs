namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// A context provider the host fills: each context is registered under the interface features ask for.
    /// </summary>
    public interface IWritableAppContextProvider : IAppContextProvider
    {
        void Add<T>(T context) where T : IAppContext;
    }
}
