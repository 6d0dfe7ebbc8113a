/*
 * Defines the transition list: a sortable display collection of transition view models keyed by
 * string, and the available and current categories. It also tracks the last applied transition by
 * name and has Initialize and CleanUp calls.
 */
using WPFCommonFiles.Collections;
using WPFCommonFiles.Favorites;
using System.Collections.Generic;

namespace WPFCommonFiles.Transitions
{
    public interface ITransitionManager : IFavoriteItemsFinder
    {
        SortableObservableCollection<IToolPanelTransitionControlViewModel, string> TransitionDisplayCollection { get; }
        void SetLastAppliedTransition(string name);

        void CleanUp();

        void Initialize();

        IToolPanelTransitionControlViewModel GetLastAppliedTransition();

        IEnumerable<TransitionCategoryComboBoxItem> AvailableCategories { get; }

        TransitionCategoryComboBoxItem CurrentTransitionCategoryItem { get; }
    }
}
