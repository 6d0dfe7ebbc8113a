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
    public interface IUpdateQuickPropertiesVisualContext : IAppContext
    {
        void RemoveQuickPropertiesMedia(int index);
        /// <summary>
        /// Replaces the visual media at the index with the file at filepath.
        /// </summary>
        void ReplaceQuickPropertyVisual(int index, string filepath);
    }
}
