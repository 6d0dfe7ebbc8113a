namespace InteropDependencies.MediaBin
{
    /// <summary>
    /// How a bin item came into the project by a transfer. None, the default, is an item that was not
    /// transferred.
    /// </summary>
    public enum BinItemTransferType
    {
        None
    }
}
