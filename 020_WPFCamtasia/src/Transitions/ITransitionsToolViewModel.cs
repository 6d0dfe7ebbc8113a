using System.Collections.Generic;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Transitions;

namespace WPFCamtasia.Transitions
{
    /// <summary>
    /// This interface represents a single Transistion Container in the Tool Panel, wher all of the shipped Transitions are displayed.
    /// </summary>
    public interface ITransitionsToolViewModel : IFavoriteItemsFinder
    {
        /// <summary>
        /// The items shown in the panel, which may depend on SelectedCategory.
        /// </summary>
        IEnumerable<IToolPanelTransitionControlViewModel> Items { get; }
        TransitionCategoryComboBoxItem SelectedCategory { get; }
        /// <summary>
        /// Call CleanUp before disposing; Initialize must run before use.
        /// </summary>
        void CleanUp();
        void Initialize();
        /// <summary>
        /// Returns the transition applied most recently.
        /// </summary>
        IToolPanelTransitionControlViewModel GetLastAppliedTransition();
        IEnumerable<TransitionCategoryComboBoxItem> Categories { get; }
    }
}
