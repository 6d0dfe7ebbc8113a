using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Transitions
{
    /// <summary>
    /// Builds the item for one transition category.
    /// </summary>
    public interface ITransitionCategoryItemFactory
    {
        /// <summary>
        /// Creates a TransitionCategoryItem given the category and its corresponding string 
        /// </summary>
        /// <param name="category">The TransitionCategory</param>
        /// <param name="stringValue">The localized string</param>
        /// <returns> A TransitionCategoryItem. </returns>
        TransitionCategoryItem CreateCategoryItem(TransitionCategory category, string stringValue);
    }
    
    /// <summary>
    /// The signature of a function that may be used with ITransitionCategory. Use this if you need to defer wiring up
    /// your SetTransitionSelectionState method.
    /// </summary>
    /// <param name="kind">The TransitionKind</param>
    public delegate void SetTransitionSelectionStateFunction(TransitionKind kind);
}
