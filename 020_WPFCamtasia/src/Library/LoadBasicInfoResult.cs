namespace WPFCamtasia.Library
{
    /// <summary>
    /// Reults of the loading the basic info
    /// </summary>
    public enum LoadBasicInfoResult
    {
        /// <summary>
        /// Incompatible is kept apart from Failure so callers can treat format mismatches
        /// separately.
        /// </summary>
        Success,
        Incompatible,
        Failure
    }
}
