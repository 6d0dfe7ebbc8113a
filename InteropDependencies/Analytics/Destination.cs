namespace InteropDependencies.Analytics
{
    /// <summary>
    /// Where a production was sent, as reported with its analytics.
    /// </summary>
    public enum Destination
    {
        LocalFile,
        File,
        Cloud,
        ThirdPartyPlugIn
    }
}
