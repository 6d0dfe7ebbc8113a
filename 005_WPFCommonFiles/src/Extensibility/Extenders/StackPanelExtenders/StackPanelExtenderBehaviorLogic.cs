using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Extensibility.Extenders.StackPanelExtenders
{
    /// <summary>
    /// Adds each extender's control at the end of the stack panel, in the order the extenders come.
    /// </summary>
    public class StackPanelExtenderBehaviorLogic : IStackPanelExtenderBehaviorLogic
    {
        public void ExtendStackPanel(StackPanel stackPanel, FrameworkElement control)
        {
            stackPanel.Children.Add(control);
        }
    }
}
