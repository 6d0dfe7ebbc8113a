namespace InteropDependencies.Analytics
{
    /// <summary>
    /// How media came to be imported, as reported with its analytics.
    /// </summary>
    public enum ImportOrigin
    {
        MediaBin,
        System,
        DragAndDrop,
        DropExplorer,
        Backstage,
        CommandLine,
        Remotecam,
        Zoom
    }
}
