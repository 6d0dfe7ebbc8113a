/*
 * Supplies the quick properties feature's controls to the properties panel through
 * IQuickPropertiesTabFactory: a tab item, the tab's content element and a section header. Each
 * call builds a new control, so no instance is shared between callers.
 */
using System.Windows.Controls;
using WPFCommonFiles.Extensibility;
using WPFPropertiesPanel.Extensibility;
using WPFPropertiesPanel.QuickProperties;
using WPFPropertiesPanel.Services;
using WPFPropertiesPanel.ViewModel;

namespace WPFCamtasia.Features.QuickProperties
{
  public class QuickPropertiesTabFactory : IQuickPropertiesTabFactory
  {
    public TabItem CreateExtensionTabItem()
    {
      return new ExtensionTabItem();
    }

    public System.Windows.UIElement CreateTabUIElement()
    {
      return new QuickPropertiesTab();
    }

    /// <summary>
    /// Returns the QuickProperties Header Control to be used by the PropertiesPanelView
    /// </summary>
    /// <returns>QuickPropertiesPropertiesPanelHeaderControl</returns>
    public System.Windows.Controls.Grid CreateSectionHeaderControl()
    {
      // The header control is returned typed as Grid, so callers reach it only through Grid
      // members.
      return new QuickPropertiesPropertiesPanelHeaderControl();
    }
  }
}
