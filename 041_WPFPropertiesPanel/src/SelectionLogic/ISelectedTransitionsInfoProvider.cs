/*
 * Settable flag for whether a transition is selected, and that transition's kind.
 */
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.SelectionLogic
{
    public interface ISelectedTransitionsInfoProvider
    {
        TransitionKind TransitionKind { get; set; }
        bool TransitionSelected { get; set; }
    }
}
