using System.Windows.Media;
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
    public interface IUpdateQuickPropertiesCalloutContext : IAppContext
    {
        /// <summary>
        /// Index selects a quick-property item to recolour.
        /// </summary>
        void ChangeQuickPropertiesColor(int index, Color value);
        /// <summary>
        /// Shape is given as a string, not a typed value.
        /// </summary>
        void ChangeQuickPropertiesShape(int index, string shape);
    }
}
