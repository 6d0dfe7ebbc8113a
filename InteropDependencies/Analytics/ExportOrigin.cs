namespace InteropDependencies.Analytics
{
    /// <summary>
    /// The place in the editor from which an export was started, as reported with its analytics.
    /// </summary>
    public enum ExportOrigin
    {
        ShareMenu,
        Menu_Exports_ShareLocalFile,
        Publish_Export_ExportToLocalFile,
        Batch
    }
}
