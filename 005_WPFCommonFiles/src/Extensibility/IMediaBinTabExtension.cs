using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility
{
    /// <summary>
    /// A feature module that hosts its own tab in the media bin's TabControl.
    /// </summary>
    public interface IMediaBinTabExtension : IFeatureModule
    {
        /// <summary>
        /// The module's tab, added to the media bin's tabs when they load.
        /// </summary>
        TabItem TabItem { get; }
    }
}
