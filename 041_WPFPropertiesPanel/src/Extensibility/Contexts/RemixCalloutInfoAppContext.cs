using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// The panel's remix callout shapes for features: the shapes that hold text and the plain shapes.
    /// </summary>
    public class RemixCalloutInfoAppContext : IRemixCalloutInfoAppContext
    {
        public Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>> RemixShapes { get; } = new Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>>
        {
            { CalloutCategory.ShapeWithText, RemixCalloutInfoProvider.RemixShapesWithText.ToList() },
            { CalloutCategory.Shape, RemixCalloutInfoProvider.RemixShapes.ToList() },
        };
    }
}
