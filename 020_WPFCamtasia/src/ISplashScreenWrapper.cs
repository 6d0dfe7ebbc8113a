namespace WPFCamtasia
{
    // This interface helps the Editor project talk to the WPFCamtasia.EditorWindow project
    public interface ISplashScreenWrapper
    {
        /// <summary>
        /// Shows the progress text for the given startup step.
        /// </summary>
        void ShowText(SplashMessage message);
    }

    /// <summary>
    /// Startup steps in roughly the order they are reported.
    /// </summary>
    public enum SplashMessage
    {
        LoadingPropertiesPanel,
        InitializingToolManager,
        LoadingCalloutManager,
        LoadingTransitionManager,
        LoadingEffectsManager,
        LoadingAnimationsManager,
        LoadingBehaviorManager,
        LoadingLibraryAssets,
    };
}
