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
    public interface IUpdateQuickPropertiesAudioContext : IAppContext
    {
        /// <summary>
        /// Index selects a quick-property item; the same indexing is used by the visual context's
        /// removal.
        /// </summary>
        void RemoveQuickPropertiesMedia(int index);
        /// <summary>
        /// Replaces the media at the given index with the file at filePath.
        /// </summary>
        void ReplaceQuickPropertiesMedia(int index, string filePath);
    }
}
