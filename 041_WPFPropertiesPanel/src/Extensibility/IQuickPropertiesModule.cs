using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Thumbnail;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.Extensibility
{
    /// <summary>
    /// When a feature defines a QuickProperty to be displayed, data is shared between
    /// the feature and the QuickPropertyViewer via this interface.
    /// </summary>
    public interface IQuickPropertiesModule : IFeatureModule
    {
        /// <summary>
        /// Creates a QuickPropertyViewer for each IEnumerable<BaseQuickProperty> (e.g. VisualMedia) for all features
        /// </summary>
        void BuildQuickPropertyViewModels(IEnumerable<BaseQuickProperty> quickProperties);

        /// <summary>
        /// Thumbnail has been loaded and should be displayed
        /// </summary>
        /// <param name="args"></param>
        void ThumbnailLoaded(ThumbnailLoadedEventArgs args);
    }
}
