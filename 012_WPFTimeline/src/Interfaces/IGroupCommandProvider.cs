using System.Windows.Input;

namespace WPFTimeline.Interfaces
{
    /// <summary>
    /// Used in order to have commands that can be used in the GroupHeader
    /// </summary>
    public interface IGroupCommandProvider
    {
        /// <summary>
        /// Bound from the group header.
        /// </summary>
        ICommand ToggleGroupExpandedCommand { get; }
    }
}
