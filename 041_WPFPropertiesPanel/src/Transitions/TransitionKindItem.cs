using System.Windows.Input;

namespace WPFPropertiesPanel.Transitions
{
    /// <summary>
    /// One transition entry inside a category; invoking its command selects that transition by its
    /// internal name.
    /// </summary>
    public class TransitionKindItem
    {
        public string StringVal { get; set; }
        /// <summary>
        /// Represents the command to set transition to a new value.
        /// </summary>
        public ICommand SetTransitionKindSelectedCommand { get; set; }
    }
}
