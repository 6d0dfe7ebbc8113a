/*
 * Whether an item was added, removed or changed.
 */
namespace WPFCommonFiles
{
    public enum EventUpdateType
    {
        Added,
        Removed,
        Changed
    }
}
