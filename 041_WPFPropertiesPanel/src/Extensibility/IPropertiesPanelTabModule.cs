using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;

namespace WPFPropertiesPanel.Extensibility
{
    /// <summary>
    /// Provided feature modules may want to be hosted in the properties panel.
    /// </summary>
    public interface IPropertiesPanelTabModule : IFeatureModule
    {
        /// <summary>
        /// One TabItem per module, inserted into the panel's TabControl when it loads.
        /// </summary>
        TabItem TabItem { get; }
    }
}
