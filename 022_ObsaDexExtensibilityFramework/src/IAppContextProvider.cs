namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>
    /// Hands features the host services (app contexts) registered under their interfaces.
    /// </summary>
    public interface IAppContextProvider
    {
        /// <summary>
        /// The context registered under <typeparamref name="T"/>, or null when none is.
        /// </summary>
        T GetContext<T>();
    }
}
