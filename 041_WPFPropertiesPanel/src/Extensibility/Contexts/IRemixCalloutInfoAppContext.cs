using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Extensibility.Contexts;
using WPFPropertiesPanel.ViewModel;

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
    public interface IRemixCalloutInfoAppContext : IAppContext
    {
        /// <summary>
        /// Shapes are grouped by callout category; each category maps to its own list of shape
        /// items from the panel's view model.
        /// </summary>
        Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>> RemixShapes { get; }
    }
}
