using System.Windows.Input;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Transitions.Data;

namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// This interface represents a single Transition Control the user can drag into a Timeline.
    /// Essentially, each instance of this interface corresponds to a *.xml file under the Transitions folder.
    /// </summary>
    public interface IToolPanelTransitionControlViewModel : IFavoriteable
    {
        /// <summary>
        /// InternalName identifies the transition; DisplayName is the text the user sees.
        /// </summary>
        string InternalName { get; }
        string DisplayName { get; }
        /// <summary>
        /// Applies this transition to the selected media.
        /// </summary>
        ICommand AddTransitionToSelectedMediaCommand { get; }
        TransitionCategory Category { get; }
    }
}
