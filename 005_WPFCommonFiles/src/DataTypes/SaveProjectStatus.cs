namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Ordinal order must match the status list the caller uses, with success at 0.
    /// </summary>
    public enum SaveProjectStatus
    {
        //the order is the same order as is found in HRESULT
        //caller has access to the same list (msgbox.h) and can show msgboxs accordingly
        SaveProjectStatusSuccess,
        SaveProjectStatusFileInaccessible,
        SaveProjectStatusDiskSpaceInsufficient,
        SaveProjectStatusProjectCorrupted,
        SaveProjectStatusUserCanceled,
        SaveProjectStatusUnknown
    }
}
