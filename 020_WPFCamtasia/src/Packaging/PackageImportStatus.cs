namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// PackageImportStatus represents the possible Import
    /// completion statuses.
    /// </summary>
    public enum PackageImportStatus
    {
        /// <summary>
        /// Each imported package ends in exactly one of these statuses.
        /// </summary>
        Success,
        Failure,
        Skipped,
        Unknown,
        Aborted
    }
}
