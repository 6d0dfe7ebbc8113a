namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Implementations decide how the skipped item is matched.
    /// </summary>
    public interface IViewModelSelectionContainer
    {
        /// <summary>
        /// Clears all the selected media items except itemToSkip
        /// </summary>
        /// <param name="itemToSkip">ViewModel for the item you to remain selected.</param>
        void ClearSelectedItems(ISelectableViewModel itemToSkip);
    }
}
