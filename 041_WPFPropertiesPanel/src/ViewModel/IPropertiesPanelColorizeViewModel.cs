/*
 * Declares what a properties panel view model must offer for colorize settings: flags that show or
 * hide the colorize controls and the swatch, the color and amount values, and update methods that
 * take revertable property lists or ease-in/out event arguments.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WPFCommonFiles;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
    public interface IPropertiesPanelColorizeViewModel
    {
        bool ShowColorizeProperties { get; }
        bool ShowColorizeColorSwatch { get; set; }
        Color ColorizeColor { get; set; }
        double ColorizeAmount { get; set; }
        void UpdateColorizeState();
        void UpdateColorizeRevertableProperties(List<PropertyType> revertableProperties);
        void UpdateColorizeEaseInOutProperties(EaseInOutEventArgs args);
        List<PropertyType> ColorizeColorComponents();
    }
}
