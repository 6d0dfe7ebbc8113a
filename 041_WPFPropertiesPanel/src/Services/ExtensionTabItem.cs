using System.Windows.Controls;
using System.Windows.Data;

namespace WPFPropertiesPanel.Services
{
    /// <summary>
    /// The tab a feature's tab module adds to the properties panel. Its header, tooltip, content and
    /// visibility come from the module's view model, which is set as its DataContext.
    /// </summary>
    public class ExtensionTabItem : TabItem
    {
        public ExtensionTabItem()
        {
            SetBinding(HeaderProperty, new Binding("Header"));
            SetBinding(ToolTipProperty, new Binding("TabHeaderToolTip"));
            SetBinding(ContentProperty, new Binding("TabContent"));
            SetBinding(VisibilityProperty, new Binding("Visible") { Converter = new BooleanToVisibilityConverter() });
        }
    }
}
