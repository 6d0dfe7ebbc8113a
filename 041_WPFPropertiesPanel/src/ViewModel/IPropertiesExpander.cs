/*
 * Declares an expandable section: an expanded flag and a command to toggle it.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using System.Windows.Input;

    public interface IPropertiesExpander
    {
        bool IsExpanded { get; set; }

        ICommand ToggleExpanderCommand { get; }
    }
}
