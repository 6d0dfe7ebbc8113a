namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// An enum for signifying update type in team library
    /// </summary>
    public enum TeamLibraryUpdateType
    {
        /// <summary>
        /// Raised once all teams and folders are in the tree.
        /// </summary>
        Added,
        /// <summary>
        /// Raised before each reload and on sign-out.
        /// </summary>
        Removed
    }
}
