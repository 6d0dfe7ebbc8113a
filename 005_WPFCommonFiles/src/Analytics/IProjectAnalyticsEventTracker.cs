namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records the projects, templates, themes, presets and libraries the user creates.
    /// </summary>
    public interface IProjectAnalyticsEventTracker
    {
        void AddedNewLibraryItem();
        void NewFromTemplate();
        void NewLibrary();
        void NewPreset();
        void NewProject();
        void NewTemplate();
        void NewTheme();
    }
}
