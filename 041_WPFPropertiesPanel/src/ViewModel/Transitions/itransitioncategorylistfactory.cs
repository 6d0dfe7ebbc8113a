using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    /// <summary>
    /// Supplies the transition categories shown in the UI.
    /// </summary>
    public interface ITransitionCategoryListFactory
    {
        /// <summary>
        /// Generates Observable collection of all transition categories, along with their corresponding localized strings. Note
        /// the observable collection is of TransitionCategoryItem which is a composition of a transition category item, the corresponding localized string, and a 
        /// collection of transition kind items.
        /// </summary>
        /// <returns>All transition category.</returns>
        ObservableCollection<TransitionCategoryItem> GenerateTransitionCategoryOptions();
    }
}
