using System;
using System.Windows;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Extensibility.Contexts;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// Contexts APIs are Extensibility Framework
    /// contexts, utilized to add functionality to features. Several
    /// features may "plug in" the same contexts. Feature methods
    /// are called by the context when appropriate.
    /// </summary>
    public class RequestThumbnailContext : IRequestThumbnailContext
    {
        private readonly IPropertiesPanel _propertiesGate;

        /// <summary>
        /// The panel is required at construction, so a null argument fails here rather than on the
        /// first request.
        /// </summary>
        public RequestThumbnailContext(IPropertiesPanel propertiesGate)
        {
            if (propertiesGate == null)
                throw new ArgumentNullException("propertiesGate");

            _propertiesGate = propertiesGate;
        }

        public void RequestThumbnail(string filePath, string requestSource, Size thumbnailSize)
        {
            // Width and Height are cast to int, which truncates toward zero, so a 120.9 by 67.5
            // size is passed on as 120 by 67. The path and source are passed through unchecked.
            _propertiesGate.LoadThumbnailForFile(filePath, requestSource, (int)thumbnailSize.Width, (int)thumbnailSize.Height);
        }
    }
}
