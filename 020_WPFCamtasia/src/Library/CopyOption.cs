/*
 * Option passed to library move and copy calls; NoDuplication is the default value.
 */
namespace WPFCamtasia.Library
{
    public enum CopyOption
    {
        NoDuplication,
        Overwrite,
        KeepBoth,
        CancelCopy
    }
}
