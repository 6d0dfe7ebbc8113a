using System.Windows;
using ObsaDex.ExtensibilityFramework;
using WPFPropertiesPanel.Extensibility.Contexts;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// Contexts enable fellow developers to extend the UI with additional functionality.
    /// We use the Extensibility Framework to do so.
    /// 
    /// An IAppContext used to provide a context to a feature.
    /// The flow for a call to an IAppContext is:
    /// Feature->WPfImplementor!
    /// </summary>
    public interface IRequestThumbnailContext : IAppContext
    {
        /// <summary>
        /// The size is given in device-independent units as doubles; the implementation truncates
        /// each dimension to an int before loading.
        /// </summary>
        void RequestThumbnail(string filePath, string requestSource, Size thumbnailDimensions);
    }
}
