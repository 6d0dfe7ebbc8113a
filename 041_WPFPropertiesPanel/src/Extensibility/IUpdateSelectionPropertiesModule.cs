using ObsaDex.ExtensibilityFramework;

namespace WPFPropertiesPanel.Extensibility
{
    /// <summary>
    /// Data to share between features and SelectionProperties (single-valued properties).
    /// </summary>
    public interface IUpdateSelectionPropertiesModule : IFeatureModule
    {
        /// <summary>
        /// Setter-only: the panel pushes selection state to the feature, and features cannot read
        /// it back through this interface.
        /// </summary>
        bool MediaWithQuickPropertiesSelected { set; }

        string HeaderText { set; }

        bool MultipleSelected { set; }
    }
}
