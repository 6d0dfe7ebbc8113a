/*
 * Contract for logic that places a given framework element into a stack panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Extensibility.Extenders.StackPanelExtenders
{
    public interface IStackPanelExtenderBehaviorLogic
    {
        void ExtendStackPanel(StackPanel stackPanel, FrameworkElement control);
    }
}
