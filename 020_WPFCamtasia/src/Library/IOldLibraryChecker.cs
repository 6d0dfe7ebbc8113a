namespace WPFCamtasia.Library
{
    /// <summary>
    /// Decides whether to offer upgrading a legacy library, judged by its version and whether the
    /// user already has it.
    /// </summary>
    public interface IOldLibraryChecker
    {
        /// <summary>
        /// Checks the library version and if it's less than 3.0, then checks with the user content repository to see if this is an existing library
        /// and if it is existing, then we recommend that the user upgrades the library
        /// </summary>
        /// <param name="libraryName">The name of the specific library we are checking</param>
        /// <returns>True if version less than 3.0 and is existing, false if version is equal to or above 3.0 or the library is new to the user</returns>
        bool ShouldPromptToUpgradeOldLibrary( string libraryName);
    }
}
