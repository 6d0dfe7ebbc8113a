/*
 * Changes reported for bin items, including transfer progress and clearing all items.
 */
namespace WPFCommonFiles.Interfaces
{
    public enum BinItemUpdateType
    {
        ItemAdded,
        ItemRemoved,
        TransferProgress,
        IndeterminateProgress,
        RemoveAll
    }
}
