namespace WPFCommonControls.LibraryManager
{
    /// <summary>
    /// Settings shared by the code that moves the library's elements between visual states.
    /// </summary>
    public static class VisualStateGlobalSettings
    {
        /// <summary>
        /// Whether visual state changes play their transitions; passed as the useTransitions
        /// argument of VisualStateManager.GoToState.
        /// </summary>
        public static bool IsAnimationEnabled { get; set; } = true;
    }
}
