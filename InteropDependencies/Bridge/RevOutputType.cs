namespace InteropDependencies.Bridge
{
    /// <summary>
    /// What the bridge window adds to the editor: the recording as one media, or its unpacked streams.
    /// </summary>
    public enum RevOutputType
    {
        RevMedia,
        UnpackedMedia
    }
}
