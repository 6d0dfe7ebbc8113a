namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records the assets, libraries, packages, projects, templates, shortcuts and themes the user exports.
    /// </summary>
    public interface IExportedAnalyticsEventTracker
    {
        void ExportedAsset();
        void ExportedLibrary();
        void ExportedPackage();
        void ExportedZippedProject();
        void ExportedZippedProjectForMac();
        void ExportedTemplate();
        void ExportedShortcuts();
        void ExportedTheme();
    }
}
