using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility
{
    /// <summary>
    /// Describes an AppContext repository that can be utilized by the extensibilityFrameworkAdapter when launching the 
    /// extensibility browser so that all control modules can be easily discovered via AppContext side.
    /// </summary>
    public interface IContextContainer
    {
        /// <summary>
        /// Add a context item to store for use with the loader.
        /// </summary>
        void Add<T>(T context) where T : IAppContext;
    }
}
